// Stand-in for the outside paged scroll component UnityEngine.UI.Extensions.HorizontalScrollSnap: no scrolling is
// drawn; it keeps its current page and, as the library does, tells the listeners of OnSelectionPageChangedEvent
// the page it goes to.
using UnityEngine.Events;

namespace UnityEngine.UI.Extensions
{
	public class HorizontalScrollSnap : MonoBehaviour
	{
		[System.Serializable]
		public class SelectionPageChangedEvent : UnityEvent<int> { }

		public int _PageCount = 1;			// set by the scene: the number of pages (characters)
		public SelectionPageChangedEvent OnSelectionPageChangedEvent = new SelectionPageChangedEvent();
		int mCurrentPage;
		public int CurrentPage => mCurrentPage;

		public void GoTotargetPage(int pPage)
		{
			mCurrentPage = Mathf.Clamp(pPage, 0, Mathf.Max(_PageCount - 1, 0));
			OnSelectionPageChangedEvent.Invoke(mCurrentPage);
		}
	}
}
