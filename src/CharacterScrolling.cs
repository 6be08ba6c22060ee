/*
 * Animates the character objects that MenuItemsManager indexes by the saved selection: the
 * character at the given index gets the Animator bool "Fly" on and "Start" off, and every other
 * one gets the reverse.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterScrolling : MonoBehaviour {

	public GameObject[] Character;
	private  Vector3 mScrollRectPos = new Vector3();
	private  Vector3 mScrollTargetPos = new Vector3();
	private  Vector3 Initialpos;
	

	private  Vector3 FinalPos;
	
	private  int miTargetPage = new int();
	
	private void Start()
	{
	}
	
	/// <summary>
	/// A pCharacterNo outside 0..Character.Length-1 matches no index, so every character gets Fly
	/// off and Start on.
	/// </summary>
	void SetScalingOfCharacter(int pCharacterNo)
	{
		Animator animator;
		for (int i = 0; i < Character.Length; i++)
		{
			if (i == pCharacterNo)
			{
				
				
				animator = Character[i].GetComponent<Animator>();
				animator.SetBool("Fly", true);
				animator.SetBool("Start", false);
			}
			else if (i != pCharacterNo)
			{

				animator = Character[i].GetComponent<Animator>();
				animator.SetBool("Fly", false);
				animator.SetBool("Start", true);
			}
			
		}

	}

   void MovePlayerForward(int pCharacterNo)
	{
		Animator animator;
		for (int i = 0; i < Character.Length; i++)
		{
			if (i == pCharacterNo)
			{
				
				// A local z of -300 moves the chosen character in front of the others, which go
				// back to z 0 below; x and y are kept.
				Character[i].transform.localPosition = new Vector3(Character[i].transform.localPosition.x, Character[i].transform.localPosition.y, -300);
				

				animator = Character[i].GetComponent<Animator>();
				animator.SetBool("Fly", true);
				animator.SetBool("Start", false);
			}
			else if (i != pCharacterNo)
			{

				Character[i].transform.localPosition = new Vector3(Character[i].transform.localPosition.x, Character[i].transform.localPosition.y, 0);

				animator = Character[i].GetComponent<Animator>();
				animator.SetBool("Fly", false);
				animator.SetBool("Start", true);
			}

		}

	}
}
