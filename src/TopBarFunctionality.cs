/*
 * Runs the top bar. At start it shows the rewarded-video button if a video is ready, and every
 * frame it refreshes the coin label from the PlayerPrefs Currency key. While enabled, each
 * completed rewarded video adds 250 coins, which are saved immediately.
 */
using BrireLio.EasyMonetizer;
using BrireLio.Interfaces;
using UnityEngine;
using UnityEngine.UI;
public class TopBarFunctionality : MonoBehaviour {
    [SerializeField]
    private Text coins;    
    [SerializeField]
    private GameObject rVideoBtn;
    // Use this for initialization
    void Start () {
        if(EasyMonetizer.Instance.IsRewardedVideoAvailable(0))
        {
            rVideoBtn.SetActive(true);
        }

        

    }

    public void ShowRewardedVideo()
    {
        EasyMonetizer.Instance.ShowRewardedVideoAd(0);
    }

	// Update is called once per frame
	public void Update ()
    {
        coins.text = PlayerPrefs.GetInt("Currency").ToString();   	
	}

    public void OpenStore()
    {
        GDK_StoreManager.Instance.OpenStore(false);
    }

    private void RewardedVideoCompleted()
    {
        int currency = PlayerPrefs.GetInt("Currency");
        currency = currency + 250;
        PlayerPrefs.SetInt("Currency",currency);
        PlayerPrefs.Save();
    }

    void OnEnable()
    {
        // Subscribing in OnEnable and unsubscribing in OnDisable stops the static event from
        // calling a disabled or destroyed bar.
        EasyMonetizer.OnRewardedVideoCompleted += RewardedVideoCompleted;
    }

    void OnDisable()
    {
        EasyMonetizer.OnRewardedVideoCompleted -= RewardedVideoCompleted;
    }
}
