using UnityEngine;

/// <summary>
/// The message bar of the shop panels and the reward claim: a caller sets tvmessage and
/// iscallmessage, and the next Update shows the text.
/// </summary>
public class MessagePublic : MonoBehaviour
{
	public static string tvmessage;
	public static bool iscallmessage;
	public GameObject stvMessage;

	void Update()
	{
		if (iscallmessage)
		{
			iscallmessage = false;
			stvMessage.GetComponent<UILabel>().text = tvmessage;
		}
	}
}
