// Stand-in for UnityEngine.UI's graphics (Graphic, MaskableGraphic, Text, Image, RawImage): plain state, nothing
// is drawn.
namespace UnityEngine.UI
{
	public abstract class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		public string text = "";
	}

	public class Image : MaskableGraphic
	{
		[SerializeField] float mFillAmount = 1f;
		public float fillAmount { get => mFillAmount; set => mFillAmount = Mathf.Clamp01(value); }
	}

	public class RawImage : MaskableGraphic
	{
	}
}
