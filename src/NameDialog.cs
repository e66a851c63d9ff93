/*
 * Asks for a player name once. At start, the dialog hides and shows the saved name if there is
 * one. On submit, an empty field opens the invalid-name dialog; any other entry is upper-cased,
 * stored in SaveData and PlayerPrefs, shown, and the dialog closes.
 */
using UnityEngine;
using UnityEngine.UI;
public class NameDialog : MonoBehaviour
{
    [SerializeField]
    private InputField playerInputField;
    [SerializeField]
    private Text playerName;
    [SerializeField]
    private GameObject invalidNameDialog;

    private void Start()
    {
        // CompareTo with string.Empty returns nonzero for any non-empty name, so a null name would
        // throw here.
        if (SaveData.Instance.PlayerName.CompareTo(string.Empty) != 0)
        {
            gameObject.SetActive(false);
            playerName.text = SaveData.Instance.PlayerName;
        }
    }

    public void SetPlayerName()
    {
        if (playerInputField.text.CompareTo(string.Empty) == 0)
        {
            invalidNameDialog.SetActive(true);
        }
        else
        {
            SaveData.Instance.PlayerName = playerInputField.text.ToUpper();
            GDK_SaveLoad.SaveProgress();
            playerName.text = playerInputField.text.ToUpper();
            PlayerPrefs.SetString("PlayerName", playerName.text);
            PlayerPrefs.Save();
            gameObject.SetActive(false);
        }

    }

}
