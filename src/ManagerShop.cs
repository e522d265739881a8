/*
 * Each of the five coin buttons hands its pack number to Purchaser. The purchase flow then calls
 * back into BuyCoin, BuyCoinSucess or BuyCoinCancle, which drive the processing panel, and a
 * successful purchase credits coins through ReciveCoin and opens the receipt panel. The reward
 * button shows a Unity ad only while blurRewardVideo is hidden. A completed video shows the blur
 * again and restarts the wait, and CheckRewardVideo, when called, compares the wait against
 * timerReward.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Sells five coin packs through Purchaser and shows the purchase state. It also unlocks a rewarded
/// video again once timerReward seconds have passed since the last video or check.
/// </summary>
public class ManagerShop : MonoBehaviour
{
    public static ManagerShop Instance;

    public Text textCoin1, textCoin2, textCoin3, textCoin4, textCoin5;

    public Button btnCoin1, btnCoin2, btnCoin3, btnCoin4, btnCoin5, btnRestorePurchaser, btnOkRecive, btnCloseProcess, btnRewardCoin;

    /// <summary>
    /// These are the coins credited per pack. Pack 5 (250) is the only one that also stores "Ads"
    /// as 1 and uses the ads variant of the receipt.
    /// </summary>
    int amountCoin1 = 500;
    int amountCoin2 = 1600;
    int amountCoin3 = 2800;
    int amountCoin4 = 6500;
    int amountCoin5 = 250;

    //Processing ShopCoin
    int indexTypeCoin;
    public GameObject objProcessingShop;
    public Text ProcessingText;

    //Recive Coin
    public GameObject objRecivePanel;
    public GameObject objNotAds, objAds;
    public Text reciveTextNotAds, reciveTextAds;

    //ADS
    public float defaultTimerReward;
    /// <summary>
    /// Wait in seconds that CheckRewardVideo compares against; the elapsed time has to exceed it,
    /// not just equal it.
    /// </summary>
    public float timerReward;
    public GameObject blurRewardVideo;
    /// <summary>
    /// currentBegin marks the start of the current wait. Start, DisIgRewardVideo and each expired
    /// check in CheckRewardVideo reset it to the current time.
    /// </summary>
    DateTime currentBegin;
    DateTime currentDate;
    double seconds;
    #region Init
    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        btnCoin1.onClick.AddListener(() => {
            Purchaser.Instance.OnClick_BuyCoin(1);
        });
        btnCoin2.onClick.AddListener(() => {
            Purchaser.Instance.OnClick_BuyCoin(2);
        });
        btnCoin3.onClick.AddListener(() => {
            Purchaser.Instance.OnClick_BuyCoin(3);
        });
        btnCoin4.onClick.AddListener(() => {
            Purchaser.Instance.OnClick_BuyCoin(4);
        });
        btnCoin5.onClick.AddListener(() => {
            Purchaser.Instance.OnClick_BuyCoin(5);
        });
        btnOkRecive.onClick.AddListener(() => {
            OkRecive();
        });
        // Type 4 only hides the processing panel; no purchase state changes.
        btnCloseProcess.onClick.AddListener(() => {
            ProcessingBuyShop(4);
        });
        btnRewardCoin.onClick.AddListener(() => {
            RewardVideo();
        });

        SetTextCoin();

        // The first reward wait is measured from the moment this component starts.
        currentDate = DateTime.Now;
        currentBegin = currentDate;
    }

    void SetTextCoin()
    {
        textCoin1.text = amountCoin1.ToString() + " Coin";
        textCoin2.text = amountCoin2.ToString() + " Coin";
        textCoin3.text = amountCoin3.ToString() + " Coin";
        textCoin4.text = amountCoin4.ToString() + " Coin";
        textCoin5.text = amountCoin5.ToString() + " Coin";
    }

    #endregion

    #region Function ShopCoin
    /// <summary>
    /// Any index outside 1 to 5 changes nothing and leaves the panel as it was.
    /// </summary>
    public void BuyCoin(int index)
    {
        switch (index)
        {
            case 1:
                {
                    indexTypeCoin = 1;
                    ProcessingBuyShop(1);
                }
                break;
            case 2:
                {
                    indexTypeCoin = 2;
                    ProcessingBuyShop(1);
                }
                break;
            case 3:
                {
                    indexTypeCoin = 3;
                    ProcessingBuyShop(1);
                }
                break;
            case 4:
                {
                    indexTypeCoin = 4;
                    ProcessingBuyShop(1);
                }
                break;
            case 5:
                {
                    indexTypeCoin = 5;
                    ProcessingBuyShop(1);
                }
                break;
        }
    }

    public void BuyCoinSucess(int indexType)
    {
        // The processing panel closes before the receipt opens. An unknown indexType only closes
        // the panel and credits nothing.
        ProcessingBuyShop(4);
        switch (indexType)
        {
            case 1:
                ReciveCoin(amountCoin1, true);
                break;
            case 2:
                ReciveCoin(amountCoin2, true);
                break;
            case 3:
                ReciveCoin(amountCoin3, true);
                break;
            case 4:
                ReciveCoin(amountCoin4, true);
                break;
            case 5:
                ReciveCoin(amountCoin5, false);
                // The "Ads" key is saved immediately, so it persists even if the game exits right
                // after.
                PlayerPrefs.SetInt("Ads", 1);
                PlayerPrefs.Save();
                Debug.Log("Ads" + PlayerPrefs.GetInt("Ads"));
                break;
        }
    }

    public void BuyCoinCancle()
    {
        ProcessingBuyShop(3);//Cancle
    }

    /// <summary>
    /// Any type other than 1 to 4 shows the panel but leaves its previous text.
    /// </summary>
    public void ProcessingBuyShop(int type)
    {
        //Type : 1 Pending 2 Success 3 Cancle 4 Close
        if (type == 4)
        {
            objProcessingShop.SetActive(false);
        }
        else
        {
            objProcessingShop.SetActive(true);
            switch (type)
            {
                case 1:
                    {
                        ProcessingText.text = "Pending...";
                    }
                    break;
                case 2:
                    {
                        ProcessingText.text = "Purchase Successful";
                    }
                    break;
                case 3:
                    {
                        ProcessingText.text = "Purchase Cancelled";
                    }
                    break;
            }
        }
    }

    public void ReciveCoin(int amount, bool typeNotAds)
    {
        // Both receipt variants are hidden first, so only the one chosen below stays visible.
        objNotAds.SetActive(false);
        objAds.SetActive(false);

        // Coins are credited through ManagerCanvas before any panel text changes.
        ManagerCanvas.Instance.SetTextHintPlus(amount);

        if (typeNotAds)
        {
            objNotAds.SetActive(true);
            reciveTextNotAds.text = "You got " + amount.ToString() + " coin";
        }
        else
        {
            objAds.SetActive(true);
            reciveTextAds.text = "You got " + amount.ToString() + " coin";
        }

        objRecivePanel.SetActive(true);
    }

    public void OkRecive()
    {
        objRecivePanel.SetActive(false);
    }

    public void RewardVideo()
    {
        // An active blur means the video is locked, and clicks do nothing until CheckRewardVideo
        // hides it.
        if (!blurRewardVideo.activeInHierarchy)
        {
            UnityAds.Instance.ShowUnityADS();
        }
    }

    public void RewardVideoSuscess()
    {
        // Locks the button and restarts the wait before crediting 25 coins with the no-ads
        // receipt.
        DisIgRewardVideo();
        ReciveCoin(25, true);
    }

    void EnbIgRewardVideo()
    {
        blurRewardVideo.SetActive(false);
    }

    public void DisIgRewardVideo()
    {
        blurRewardVideo.SetActive(true);
        currentBegin = DateTime.Now;
    }

    public void CheckRewardVideo()
    {
        // Time is measured only while the button is locked; when it is unlocked nothing changes.
        if (blurRewardVideo.activeInHierarchy)
        {
            currentDate = DateTime.Now;
            var ticks = (currentDate.Ticks - currentBegin.Ticks);

            TimeSpan elapsedSpan = new TimeSpan(ticks);
            seconds = elapsedSpan.TotalSeconds;

            // With timerReward 60, a wait that began at 10:00:00 and is checked at 10:01:05 gives
            // 65 s, which is over 60. The wait resets to 10:01:05, and the button unlocks only if
            // an ad is loaded.
            if (seconds > timerReward)
            {
                seconds = 0;
                currentBegin = currentDate;
                // If no ad is loaded the blur stays, and because currentBegin was already reset,
                // the next unlock attempt comes only after another full timerReward.
                if (UnityAds.Instance.UnityAdsloaded())
                {
                    EnbIgRewardVideo();
                }
            }

        }
    }
    #endregion
}
