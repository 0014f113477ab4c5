using UnityEngine;

public class SoundController : MonoBehaviour {

	public AudioSource audioSource;

	/// <summary>
	/// audioSource must be assigned first; GameSound in the host does that.
	/// </summary>
	public void PlaySound()
	{
		audioSource.Play();
	}
}
