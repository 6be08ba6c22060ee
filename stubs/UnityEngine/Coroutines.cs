// Stand-in for UnityEngine's yield instructions and Coroutine handle; the Engine's frame loop runs the routines:
// null (next frame), WaitForSeconds (scaled time), WaitForEndOfFrame, a nested IEnumerator, another Coroutine.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float mSeconds;
		public WaitForSeconds(float pSeconds) { mSeconds = pSeconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour mOwner;
		internal string mName;
		internal readonly Stack<IEnumerator> mStack = new Stack<IEnumerator>();
		internal bool mDone, mAtEndOfFrame;
		internal int mResumeFrame;
		internal double mUntil;
		internal Coroutine mWaitFor;
		internal Coroutine() { }
	}
}
