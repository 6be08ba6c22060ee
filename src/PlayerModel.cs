/*
 * Switches the character model's visual effects: wing objects and particles on or off, and the
 * invincibility look on the body renderers.
 */
using UnityEngine;

public class PlayerModel : MonoBehaviour
{
	public GameObject[] _WingObjects;
	public GameObject[] _PlayerObjects;
	
	public Material _MainMaterial;
	public Material _InvincibleMaterial;
	
	public ParticleSystem[] _WingsPartles;
	
	public void SetWingsActive(bool pbActive)
	{
		if(pbActive)
		{
			for(int i = 0;i < _WingsPartles.Length;i++)
			{
				_WingsPartles[i].Play();
			}
		}
		else
		{
			for(int i = 0;i < _WingsPartles.Length;i++)
			{
				_WingsPartles[i].Stop();
			}
		}
		
		for(int i = 0;i < _WingObjects.Length;i++)
		{
			_WingObjects[i].SetActive(pbActive);
		}
	}
	
	public void SetInvincibleActive(bool pbActive)
	{
		if(pbActive)
		{
			for(int i = 0;i < _PlayerObjects.Length;i++)
			{
                // Reading Renderer.material gives each renderer its own material instance.
                // Invincibility darkens the colour to 0.2 grey and sets _RimWidth to 1; turning it
                // off restores white and 0.
                _PlayerObjects[i].GetComponent<Renderer>().material.SetColor("_Color", new Color(0.2f, 0.2f, 0.2f, 1f));
                _PlayerObjects[i].GetComponent<Renderer>().material.SetFloat("_RimWidth", 1f);
            }
		}
		else
		{
			for(int i = 0;i < _PlayerObjects.Length;i++)
			{
                _PlayerObjects[i].GetComponent<Renderer>().material.SetColor("_Color", new Color(1f, 1f, 1f, 1f));
                _PlayerObjects[i].GetComponent<Renderer>().material.SetFloat("_RimWidth", 0f);
            }
		}
	}
}
