/*
 * Drives the in-game score and the game-over screen. Each point raises the score, updates the
 * label and adjusts Time.timeScale. When the shared game state turns Dead, Update pays the score
 * out as currency and reports it to leaderboards and achievements. It then shows the banner, the
 * reward option and the game-over panel, and offers an interstitial. Rewarded videos grant
 * currency through a Heyzap listener, and the buttons route to the store, sharing and social
 * services.
 */
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;
using EaseTools;
using Heyzap;

public class ScoreManager : MonoBehaviour
{
    public GameObject gameOverPanel;
    public GameObject recordObject;
    public GameObject rewardObject;
    public GameObject rewardedObject;
    public GameObject NoAdsButton;
    public Text moneyText;
    public Text moneyEarnedText;
    public Text scoreText;
    public EaseUI[] animateObjects;

    private int counter = 4;
    private float maxSpeed = 3.0f;

    void Start()
    {
        // The no-ads button buys through the store, so it is started here too.
        if (!SoomlaStore.Initialized)
        {
            SoomlaStore.Initialize(new IStore());
        }

        HZIncentivizedAd.AdDisplayListener listener = delegate (string adState, string adTag)
        {
            // When a rewarded video finishes, 50 currency is granted and the reward button is
            // disabled so it cannot be claimed twice on this panel. The balance is refreshed
            // before it is displayed, and the next ad is fetched.
            if (adState.Equals("incentivized_result_complete"))
            {
                StoreInventory.GiveItem(IStore.GOLD_RHOMBUS_CURRENCY_ITEM_ID, 50);
                rewardObject.GetComponentInChildren<Button>().interactable = false;
                rewardedObject.SetActive(true);
                StoreInventory.RefreshLocalInventory();
                moneyText.text = "" + StoreInventory.GetItemBalance(IStore.GOLD_RHOMBUS_CURRENCY_ITEM_ID);
                HZIncentivizedAd.Fetch();
            }
        };

        HZIncentivizedAd.SetDisplayListener(listener);

        if ( Utilities.IsPremiumUser() )
        {
            NoAdsButton.SetActive(false);
        }
    }

    void Update()
    {
        if ( GameConfig.GameStateManager.currentGameState == GameConfig.GameStateManager.GameState.Dead)
        {
            // The state moves to Menu at once so this payout runs only once per death. The whole
            // score converts one-to-one into currency.
            GameConfig.GameStateManager.currentGameState = GameConfig.GameStateManager.GameState.Menu;
            StoreInventory.GiveItem(IStore.GOLD_RHOMBUS_CURRENCY_ITEM_ID, Score.instance.GetScore());
            SocialManager.instance.ReportScore(Score.instance.GetScore());
            StoreInventory.RefreshLocalInventory();
            SocialManager.instance.CheckMoneyAchievements(StoreInventory.GetItemBalance(IStore.GOLD_RHOMBUS_CURRENCY_ITEM_ID));
            SocialManager.instance.FlushAchievements();
            if (!Utilities.IsPremiumUser())
            {
                LoadAds();
            }
            // Everything that reads the score must run before ShowGameOverPanel, because that
            // method ends by resetting the score to 0.
            SetRewardAvailable();
            ShowGameOverPanel();
            DisplayInterstitialAd();
        }
    }

    void AnimateObjects()
    {
        foreach(EaseUI obj in animateObjects)
        {
            // Inactive objects are skipped, such as the record badge when no record was set.
            if (obj.gameObject.activeSelf)
            {
                obj.ScaleIn();
            }
        }
    }

    private void LoadAds()
    {
        HZBannerAd.ShowWithOptions(new HZBannerShowOptions { Position = "bottom" });
    }

    public void OnNoAds()
    {
        StoreInventory.BuyItem("no_ads");
    }

    void DisplayInterstitialAd()
    {
        // The ad is shown only if Ads allows it, the user is not premium and an ad is loaded.
        if (Ads.instance.ShowInterstitialAd() && !Utilities.IsPremiumUser() && HZInterstitialAd.IsAvailable() )
        {
            HZInterstitialAd.Show();
        }
    }

    void SetRewardAvailable()
    {
        if (Ads.instance.ShowVideoRewardedAd())
        {
            rewardObject.SetActive(true);
        }
        else
        {
            rewardObject.SetActive(false);
        }
    }

    public void ShowGameOverPanel()
    {
        gameOverPanel.SetActive(true);
        // IsNewRecord also saves the new record, and it has to run before the Reset below.
        if (Score.instance.IsNewRecord())
        {
            recordObject.SetActive(true);
        }
        AnimateObjects();
        moneyText.text = "" + StoreInventory.GetItemBalance(IStore.GOLD_RHOMBUS_CURRENCY_ITEM_ID);
        Score.instance.Reset();
    }

    public void LoadVideoRewardAd()
    {
        if (HZIncentivizedAd.IsAvailable())
        {
            HZIncentivizedAd.Show();
        }
    }

    public void OnShare()
    {
        // isProcessing stops a second tap from starting another share coroutine while one is still
        // running.
        if (!SocialManager.instance.isProcessing)
        {
            StartCoroutine(SocialManager.instance.ShareScreenshot());
        }
    }

    public void OnAchievements()
    {
        if (SocialManager.instance.authenticated)
        {
            SocialManager.instance.ShowAchievements();
        }
        else
        {
            SocialManager.instance.Authenticate();
        }
    }

    public void OnLeaderborads()
    {
        if (SocialManager.instance.authenticated)
        {
            SocialManager.instance.ShowLeaderboard();
        }
        else
        {
            SocialManager.instance.Authenticate();
        }
    }

    public void OnStar()
    {
        Application.OpenURL("market://details?id=com.melvetra.jumper");
    }

    public void IncreaseScore()
    {
        int score = Score.instance.IncreaseScore();
        scoreText.text = "" + score;
        SetSpeed(score);
        SocialManager.instance.CheckScoreAchievements(score);
    }

    void IncreaseSpeed(float delta)
    {
        // The speed is clamped to maxSpeed. For example, at 2.95 with a delta of 0.1 the sum is
        // 3.05, which exceeds 3, so timeScale becomes exactly 3.
        if (Time.timeScale + delta <= maxSpeed)
        {
            Time.timeScale += delta;
        }
        else
        {
            Time.timeScale = maxSpeed;
        }
    }

    void DecreaseSpeed(float delta)
    {
        // Speed never drops below the normal value of 1.0.
        if (Time.timeScale - delta >= 1.0f)
        {
            Time.timeScale -= delta;
        }
        else
        {
            Time.timeScale = 1.0f;
        }
    }

    void SetSpeed(int score)
    {
        // Scores 4 through 23, where 23 is (3 - 1) / 0.1 + 3, each add 0.1, taking speed from 1.0
        // up to 3.0 in 20 steps. Past that, speed changes by a random delta. Counter starts at 4,
        // so there are four decreases first. Then there are increases while counter falls from 0
        // to -4, five in all, after which counter returns to 4 and the cycle repeats.
        if (score > 3 && score <= ((maxSpeed - 1) / 0.1) + 3 )
        {
            IncreaseSpeed(0.1f);
        }
        else if (score > 3 )
        {
            float delta = Utilities.GetRandomGameSpeed();
            if (counter > 0)
            {
                counter--;
                DecreaseSpeed(delta);
            }
            else
            {
                if (counter-- <= -4)
                {
                    counter = 4;
                }
                IncreaseSpeed(delta);
            }
        }
    }
}
