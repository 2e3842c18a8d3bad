/*
 * Runs one driving level as a per-scene singleton. Each physics step it reads the car's speed,
 * updates the speed and time labels, and calls Dead when the car drops, goes back, turns too far
 * or stops after the start. Collecting the level's required power-ups sets komplet, and passing 88
 * after that saves the time, plays the jump effects and loads the next scene after a fade. Dead
 * freezes time and shows the game-over panel; Continue, reached through the rewarded video,
 * resumes with five seconds of ignored collisions, once per level load. It also loads and shows
 * banner, interstitial and video ads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;
using UnityEngine.Monetization;
using UnityEngine.Analytics;
using UnityEngine.Advertisements;

// pojedyncza instancja, kontroluje zapewne panele, predkosc, licznik, gra
public class DriveController : MonoBehaviour
{
  /// <summary>
  /// Set by MakeInstance; CarCollisions reaches AddPowerUp and Dead through it.
  /// </summary>
  public static DriveController instance;
  private TransformController car;
  /// <summary>
  /// Start indexes levelName with the active scene's build index, so the level scenes need build
  /// indices 0 to 3 in this order; levelName[level] is also the PlayerPrefs key the finish time is
  /// saved under.
  /// </summary>
  private string[] scenes = { "Drive", "Drive_50", "Drive_WW", "Drive_2015" };
  private string[] levelName = { "80s", "50s", "WildWest", "2015" };
  public GameObject carObject;
  public Text speedLabel;
  public Text timeLabel;
  public Text powerLabel;
  public Image powerIcon;
  public Sprite icon;
  public GameObject trailLewy;
  public GameObject trailPrawy;
  public GameObject startPanel;
  public GameObject gameOverPanel;
  public GameObject blyskawice;
  public float timeFromStart;
  public float startTime;
  /// <summary>
  /// Set by AddPowerUp once the needed count is reached; it gates the 88 cap on the label, the
  /// lightning and the finish sequence.
  /// </summary>
  public bool komplet;
  private int speed;
  private int powerUps;
  public bool timeStarted;
  /// <summary>
  /// dead blocks repeated Dead calls until Niesmiertelny ends; secondLife records that one death
  /// has already happened in this level.
  /// </summary>
  private bool dead;
  private bool secondLife;
  private Vector3 temp;
  /// <summary>
  /// Makes the finish sequence in FixedUpdate run only once.
  /// </summary>
  private bool przypiete;
  private string nextLevel;
  private int level;
  public bool testMode;
  public string bannerPlacement = "banner";
  public string videoPlacement = "video";
  public const string gameID = "YOUR_UNITY_ADS_GAME_ID";
  private BannerView bannerView;
  /// <summary>
  /// Counts polls in ShowAdWhenReady; it is only ever incremented, so the count carries over to
  /// later calls on this instance.
  /// </summary>
  private int licznik = 0;
  private InterstitialAd interstitial;
  private RewardBasedVideoAd rewardBasedVideo;

  void Awake()
  {
    MakeInstance();
    // AudioListener.pause is global and WatchVideo sets it, so it is cleared here in case the
    // previous scene was left while paused.
    AudioListener.pause = false;
  }

  void MakeInstance()
  {
    // Unity reports a destroyed object as equal to null, so after a scene reload the new
    // controller takes the slot here; a second controller in the same scene destroys its own
    // GameObject.
    if (instance == null)
    {
      instance = this;
    }
    else if (instance != this)
    {
      Destroy(gameObject);
    }
  }

  void Start()
  {
    Monetization.Initialize(gameID, testMode);

    // Example: build index 1 gives scenes[2], "Drive_WW"; index 3 gives 4, which is not below the
    // length 4, so play wraps to "Drive".
    if (SceneManager.GetActiveScene().buildIndex + 1 < scenes.Length)
    {
      nextLevel = scenes[SceneManager.GetActiveScene().buildIndex + 1];
    }
    else
    {
      nextLevel = "Drive";
    }
    level = SceneManager.GetActiveScene().buildIndex;

    powerIcon.sprite = icon;
    startPanel.transform.GetChild(0).GetComponent<Text>().text = levelName[level];
    gameOverPanel.transform.GetChild(0).GetComponent<Text>().text = levelName[level];
    // Shows e.g. "0/5" at the start; LevelPrefs.instance is dereferenced here, so it has to exist
    // by this Start.
    powerLabel.text = powerUps + "/" + LevelPrefs.instance.neededPowerUps;

    Analytics.CustomEvent("wybranyLevel", new Dictionary<string, object>
    {
      { "nazwa", levelName[level] }
    }
    );

    // FixedUpdate reads car.vSpeed through this reference every step.
    car = carObject.GetComponent<TransformController>();

    StartCoroutine(ShowBannerWhenReady());

    string appId = "YOUR_ADMOB_APP_ID";
    MobileAds.Initialize(appId);

    RequestBanner();
    RequestInterstitial();

    // HandleRewardBasedVideoRewarded is the only handler below with an effect on the game, calling
    // Continue; the others only log.
    rewardBasedVideo = RewardBasedVideoAd.Instance;
    // Called when an ad request has successfully loaded.
    rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
    // Called when an ad request failed to load.
    rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
    // Called when an ad is shown.
    rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
    // Called when the ad starts to play.
    rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
    // Called when the user should be rewarded for watching a video.
    rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
    // Called when the ad is closed.
    rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
    // Called when the ad click caused the user to leave the application.
    rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;

    RequestRewardBasedVideo();
  }

  void Update()
  {
    if (Input.GetKeyUp(KeyCode.Escape))
    {
      // Dead may have left Time.timeScale at 0 and it is global, so it is restored before leaving;
      // this path loads the menu at once, without the fade.
      Time.timeScale = 1f;
      SceneManager.LoadScene("Menu");
      return;
    }
  }

  void OnDestroy()
  {
    // The banner and the rewarded video outlive the scene: the banner is removed and the handlers
    // are unsubscribed, so neither piles up over scene loads.
    bannerView.Destroy();
    rewardBasedVideo.OnAdLoaded -= HandleRewardBasedVideoLoaded;
    rewardBasedVideo.OnAdFailedToLoad -= HandleRewardBasedVideoFailedToLoad;
    rewardBasedVideo.OnAdOpening -= HandleRewardBasedVideoOpened;
    rewardBasedVideo.OnAdStarted -= HandleRewardBasedVideoStarted;
    rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
    rewardBasedVideo.OnAdClosed -= HandleRewardBasedVideoClosed;
    rewardBasedVideo.OnAdLeavingApplication -= HandleRewardBasedVideoLeftApplication;
  }

  /// <summary>
  /// Unity runs no fixed steps while Time.timeScale is 0, so after Dead this method stops until
  /// Continue or a scene change restores time.
  /// </summary>
  void FixedUpdate()
  {
    //pobieranie predkosci z obiektu samochodu
    speed = (int)car.vSpeed;

    // ustawianie predkosci na panelu
    if (speed > 88 && komplet)
    {
      // After all power-ups are collected, speeds above 88 still read 88.
      speedLabel.text = "88";
    }
    else
    {
      speedLabel.text = "" + speed;
    }

    // hackowanie skaczącego samochodu 1/2
    if (carObject.transform.position.y > 0.9f)
    {
      // Any rise above 0.9 on y is snapped back to 0.75, holding the car down.
      carObject.transform.position = new Vector3(carObject.transform.position.x, 0.75f, carObject.transform.position.z);
    }

    // Several of the checks below can call Dead in the same step; the dead flag lets only the
    // first one count.
    if (carObject.transform.position.y < -1f)
    {
      Debug.Log("DEAD: position.y");
      Dead();
    }

    if (carObject.transform.position.z < -10f)
    {
      Debug.Log("DEAD: position.z");
      Dead();
    }

    // localEulerAngles.y runs from 0 to 360, so this range means the car faces more than 80
    // degrees left or right of its start heading, e.g. 90 or 270.
    if (carObject.transform.localEulerAngles.y > 80f && carObject.transform.localEulerAngles.y < 280f)
    {
      Debug.Log("DEAD: localEulerAngles");
      Dead();
    }

    // Standing still counts as death only once the timer has started, so a car waiting at the
    // start is not killed.
    if (speed == 0 && timeStarted)
    {
      Debug.Log("Dead bo speed = 0");
      Dead();
    }

    if (timeStarted)
    {
      // Example: 125.7 s gives minutes 2 and seconds 5, shown as "02:05".
      timeFromStart = Time.time - startTime;

      int minutes = Mathf.FloorToInt(timeFromStart / 60f);
      int seconds = Mathf.FloorToInt(timeFromStart - minutes * 60);
      timeLabel.text = string.Format("{0:00}:{1:00}", minutes, seconds);
    }
    else if (speed > 2 && speed < 88)
    {
      // The timer starts at the first step with an integer speed from 3 to 87.
      TimeStart();
    }

    if (speed > 80 && komplet)
    {
      // The lightning object shows above 80 only after all power-ups are collected.
      blyskawice.SetActive(true);
    }
    else
    {
      blyskawice.SetActive(false);
    }

    if (speed > 88 && komplet && !przypiete)
    {
      // GameObject.Find returns null when no object has the name, so CameraFocusPoint and
      // SpawnerCollector have to exist in the scene for this step.
      GameObject.Find("CameraFocusPoint").transform.parent = null;
      GameObject.Find("SpawnerCollector").GetComponent<SpawnerCollector>().StopFollowing();

      // The two trails go to y 0.14, half a unit either side of the car: x - 0.5 first, then + 1
      // gives x + 0.5.
      temp = car.gameObject.transform.position;
      temp.y = 0.14f;
      temp.x = temp.x - 0.5f;
      trailLewy.transform.position = temp;
      temp.x = temp.x + 1;
      trailPrawy.transform.position = temp;
      trailLewy.GetComponent<ParticleSystem>().Emit(400);
      trailPrawy.GetComponent<ParticleSystem>().Emit(400);
      Camera.main.GetComponent<Grzmot>().Skok();

      // zapis wyniku
      Global.ZapiszWynik(levelName[level], (int)(Time.time - startTime));

      // The time saved above is whole seconds since startTime and replaces any stored value for
      // this level; przypiete keeps this block from running again.
      przypiete = true;
      TimeStop();
      StartCoroutine(Odliczanie());
    }
  }

  /// <summary>
  /// Called from FixedUpdate each time speed is in range, but the guard fixes startTime at the
  /// first call and fires the start panel's "dol" trigger only once.
  /// </summary>
  public void TimeStart()
  {
    if (!timeStarted)
    {
      timeStarted = true;
      startTime = Time.time;

      // animacja startPanelu
      startPanel.GetComponent<Animator>().SetTrigger("dol");
    }
  }

  public void TimeStop()
  {
    if (timeStarted)
    {
      timeStarted = false;
    }
  }

  public void TimeContinue()
  {
    if (!timeStarted)
    {
      timeStarted = true;
      // Keeps the elapsed time across a pause: stopped at 30 s with Time.time now 100 gives
      // startTime 70, so the label resumes at 00:30.
      startTime = Time.time - timeFromStart;
    }
  }

  IEnumerator Odliczanie()
  {
    // These waits use scaled time, so the sequence runs only while Time.timeScale is above 0: 0.3
    // s, car off, 5 s, then a fade whose returned length is waited before loading nextLevel.
    yield return new WaitForSeconds(0.3f);

    // wyłączenie samochodu
    car.gameObject.SetActive(false);

    //Wait for 5 seconds
    yield return new WaitForSeconds(5);
    //Then Fade in and Load Next Level
    var fadeTime = Camera.main.GetComponent<Fading>().BeginFade(1);
    yield return new WaitForSeconds(fadeTime);
    SceneManager.LoadScene(nextLevel);
  }

  public void GoMenu()
  {
    // WaitForSeconds uses scaled time and Dead leaves timeScale at 0, so it is reset first or the
    // Menu coroutine would never get past its wait.
    Time.timeScale = 1f;
    StartCoroutine(Menu());
  }

  IEnumerator Menu()
  {
    //Then Fade in and Load Menu
    var fadeTime = Camera.main.GetComponent<Fading>().BeginFade(1);
    yield return new WaitForSeconds(fadeTime);
    SceneManager.LoadScene("Menu");
  }

  public void GoRestart()
  {
    // As in GoMenu, timeScale goes back to 1 so the fade and wait in Restart can run.
    Time.timeScale = 1f;
    StartCoroutine(Restart());
  }

  IEnumerator Restart()
  {
    //Then Fade in and Load First Level
    var fadeTime = Camera.main.GetComponent<Fading>().BeginFade(1);
    yield return new WaitForSeconds(fadeTime);

    // interstitialLicznik is static in Global and survives scene loads: restarts 1 and 2 only
    // count, the third resets it to 0 and shows the interstitial if one is loaded.
    Global.interstitialLicznik++;
    if (Global.interstitialLicznik > 2)
    {
      Global.interstitialLicznik = 0;
      RequestFullscreen();
    }

    // Restart always loads the first level scene, whatever level was played.
    SceneManager.LoadScene("Drive");
  }
  /// <summary>
  /// The first death leaves the continue option; the second hides ContinueButton, so only one
  /// continue is possible per level load.
  /// </summary>
  public void Dead()
  {
    if (dead)
    {
      return;
    }

    if (!secondLife)
    {
      // pierwsza śmierć
      secondLife = true;
    }
    else
    {
      // druga śmierć
      GameObject.Find("ContinueButton").SetActive(false);
    }

    // animacja gameOverPanel
    gameOverPanel.GetComponent<Animator>().SetTrigger("dol");

    dead = true;
    TimeStop();

    // timeScale 0 stops physics, FixedUpdate and scaled-time coroutines until Continue, GoMenu,
    // GoRestart or Escape sets it back to 1.
    Time.timeScale = 0;
  }

  public void WatchVideo()
  {
    // Only pauses all audio; Continue or the next scene's Awake unpauses it.
    AudioListener.pause = true;
  }

  public void Continue()
  {
    Debug.Log("Continue() start");
    // animacja gameOverPanel
    gameOverPanel.GetComponent<Animator>().SetTrigger("dol");

    AudioListener.pause = false;
    Debug.Log("Continue() mark");
    // Collisions between layers 10 and 11 are ignored until Niesmiertelny switches them back after
    // five seconds.
    Physics.IgnoreLayerCollision(10, 11, true);
    StartCoroutine(Niesmiertelny());

    // The coroutine started above waits in scaled time, so its five seconds begin counting only
    // once timeScale is 1 here.
    Time.timeScale = 1.0f;
    TimeContinue();
    Debug.Log("Continue() end");
  }

  IEnumerator Niesmiertelny()
  {
    // dead stays true for the whole blink, so Dead calls from FixedUpdate or CarCollisions are
    // ignored during these five seconds.
    car.StartBlinking();
    yield return new WaitForSeconds(5);
    Physics.IgnoreLayerCollision(10, 11, false);
    car.CancelBlinking();
    dead = false;
  }

  public void AddPowerUp()
  {
    if (komplet)
    {
      return;
    }
    // Example with 5 needed: the fifth call sets komplet and later calls return at once, so the
    // label stops at "5/5".
    powerUps++;
    powerLabel.text = powerUps + "/" + LevelPrefs.instance.neededPowerUps;
    if (powerUps == LevelPrefs.instance.neededPowerUps)
    {
      komplet = true;
    }
  }

  public void FullScreenAd()
  {
    StartCoroutine(ShowAdWhenReady());
  }

  IEnumerator ShowBannerWhenReady()
  {
    // Polls every 0.5 s of scaled time until Unity Ads reports the "banner" placement ready, then
    // shows the placement named in bannerPlacement; the coroutine ends with this object.
    while (!Advertisement.IsReady("banner"))
    {
      yield return new WaitForSeconds(0.5f);
    }
    Advertisement.Banner.Show(bannerPlacement);
  }


  IEnumerator ShowAdWhenReady()
  {
    // The first readiness check comes before any wait; each failed one waits 0.25 s, and once
    // licznik passes 5 the AdMob interstitial is used instead, shown only if already loaded.
    while (!Monetization.IsReady(videoPlacement))
    {
      yield return new WaitForSeconds(0.25f);
      Debug.Log("czekam");
      licznik++;
      if (licznik > 5)
      {
        RequestFullscreen();
        yield break;
      }
    }
    // The as-cast gives null for content that is not ShowAdPlacementContent, and then nothing is
    // shown.
    ShowAdPlacementContent ad = Monetization.GetPlacementContent(videoPlacement) as ShowAdPlacementContent;
    Debug.Log(ad);

    if (ad != null)
    {
      Debug.Log("pokazuje");
      ad.Show();
    }
  }

  private void RequestBanner()
  {
    // bannerView is kept so OnDestroy can remove the banner; AddTestDevice makes the listed device
    // receive test ads.
    Debug.Log("RequestBanner");
    string adUnitId = "YOUR_ADMOB_BANNER_UNIT_ID";

    // Create a smart banner at the bottom of the screen.
    bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);
    // Create an ad request with a test device.
    AdRequest request = new AdRequest.Builder().AddTestDevice("YOUR_TEST_DEVICE_ID").Build();
    // Load the banner with the request.
    bannerView.LoadAd(request);
  }

  private void RequestInterstitial()
  {
    // Loaded once per scene in Start and shown later by RequestFullscreen, from Restart or
    // ShowAdWhenReady.
    string adUnitId = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";

    // Initialize an InterstitialAd.
    interstitial = new InterstitialAd(adUnitId);
    // Create an ad request with a test device.
    AdRequest request = new AdRequest.Builder().AddTestDevice("YOUR_TEST_DEVICE_ID").Build();
    // Load the interstitial with the request.
    interstitial.LoadAd(request);
  }

  private void RequestFullscreen()
  {
    // Shows nothing when no ad has loaded yet, and makes no new request.
    if (interstitial.IsLoaded())
    {
      interstitial.Show();
    }
  }

  private void RequestRewardBasedVideo()
  {
    // Loaded once from Start; a reward from this video leads to Continue through
    // HandleRewardBasedVideoRewarded.
    string adUnitId = "ca-app-pub-3940256099942544/5224354917";

    // Create an empty ad request.
    AdRequest request = new AdRequest.Builder().Build();
    // Load the rewarded video ad with the request.
    rewardBasedVideo.LoadAd(request, adUnitId);
  }

  /// <summary>
  /// This handler and the other logging handlers below only print the event.
  /// </summary>
  public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
  {
    MonoBehaviour.print("HandleRewardBasedVideoLoaded event received");
  }

  public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
  {
    MonoBehaviour.print(
        "HandleRewardBasedVideoFailedToLoad event received with message: "
                         + args.Message);
  }

  public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
  {
    MonoBehaviour.print("HandleRewardBasedVideoOpened event received");
  }

  public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
  {
    MonoBehaviour.print("HandleRewardBasedVideoStarted event received");
  }

  public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
  {
    MonoBehaviour.print("HandleRewardBasedVideoClosed event received");
  }

  public void HandleRewardBasedVideoRewarded(object sender, Reward args)
  {
    // The reward type and amount are only logged; any reward resumes the game through Continue.
    string type = args.Type;
    double amount = args.Amount;
    MonoBehaviour.print(
        "HandleRewardBasedVideoRewarded event received for "
                    + amount.ToString() + " " + type);

    Continue();
  }

  public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
  {
    MonoBehaviour.print("HandleRewardBasedVideoLeftApplication event received");
  }

}
