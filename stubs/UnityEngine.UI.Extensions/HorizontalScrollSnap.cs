// Stand-in for the outside paged scroll component UnityEngine.UI.Extensions.HorizontalScrollSnap: no scrolling is
// drawn; it keeps its current page. The menus read the chosen character from PlayerPrefs "CharacterSelected" after
// a tap or swipe, so the page it settles on is recorded there.
namespace UnityEngine.UI.Extensions
{
	public class HorizontalScrollSnap : MonoBehaviour
	{
		public int _PageCount = 1;			// set by the scene: the number of pages (characters)
		int mCurrentPage;
		public int CurrentPage => mCurrentPage;

		public void GoTotargetPage(int pPage)
		{
			mCurrentPage = Mathf.Clamp(pPage, 0, Mathf.Max(_PageCount - 1, 0));
			PlayerPrefs.SetInt("CharacterSelected", mCurrentPage);
		}
	}
}
