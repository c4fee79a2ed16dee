/*
 * Public method writes the saved prizebank count into rewardText, then hides the object it is
 * attached to.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnimEvents : MonoBehaviour
{
	public Text rewardText;

	void Awake ()
	{
	
	}


	void Start ()
	{

	}


	void Update ()
	{

	}

	public void UpdateRewardText ()
	{

		rewardText.text = "You have <b><color=yellow>" + PlayerPrefs.GetInt ("prizebank", 0) + "</color></b> nuTons";
		this.gameObject.SetActive (false);

	}
}
