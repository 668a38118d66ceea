using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using GoogleMobileAds.Api;

public class GameController : MonoBehaviour
{
    public GameObject player;
    Player playerScript;
    Laser laserScript;
    public GameObject phaser;
    bool firePhaserLeft;

    // criar barra de vida gráfica
    public Transform healthBar;
    public float maxHealth;
    public float playerHealth;
    float healthPercentual;

    // o tempo acabou
    public GameObject timeOver;
    bool timeOverShowen;
    bool timeOverSoundPlayed;

    // Tempo Requerido Para Completar / e jogar sem tempo
    public Text timerCount;
    TimeSpan timeSpan;
    public float timeGameSec;
    public bool semTimeOver;

    // Score Atual.
    public Text textScore;

    // Novo Recorde
    public GameObject newRecord;
    bool newRecordShowen;

    // Max Score OK
    public GameObject maxScoreOk;
    public int maxScore;
    bool maxScoreShowen;
    bool maxScoreSoundPlayed;

    AudioSource audioSource;
    public AudioClip[] audioClip;

    // Pause Game
    public bool pauseGame;

    // Nivel Atual.
    public Text textNivel;

    // Life Atual.
    public Text textLife;
    private TimeSpan tempoFormatado;
    long tempoFinal;
    public GameObject panelCronometro;
    public Text textCronometro;
    private InterstitialAd interstitial;

    // Next Level Ads.
    public bool nextLevelAds;
    bool adsShowen;
    int muteSoundBeforeAd;
    private RewardBasedVideoAd rewardBasedVideo;

    // Use this for initialization
    void Start()
    {
        #if UNITY_ANDROID
                string appId = "ca-app-pub-XXXXXXXXXXXXXXXX~XXXXXXXXXX";
        #elif UNITY_IPHONE
                string appId = "ca-app-pub-3940256099942544~1458002511";
        #else
                string appId = "unexpected_platform";
        #endif

        MobileAds.Initialize(appId);

        //Adiciona propagandas em periodo e condições específicas.
        this.RequestInterstitial();

        this.rewardBasedVideo = RewardBasedVideoAd.Instance;
        this.RequestRewardBasedVideo();

        // 1. Se o Level Atual for maior que o Progresso "Go_Setup/GameMenu", grava .
        if (SceneManager.GetActiveScene().buildIndex > PlayerPrefs.GetInt("Level_Achieved"))
        {
            // Save.
            PlayerPrefs.SetInt("Level_Achieved", SceneManager.GetActiveScene().buildIndex);
        }

        // 2. Zerar o Score Atual.
        PlayerPrefs.SetInt("score_Temp", 0);

        // 3.  Score Atual.
        textScore.text = PlayerPrefs.GetInt("score_Temp").ToString();

        // 4. Timer Inicial.
        timerCount.text = string.Format("{0:D2}:{1:D2}", timeSpan.Minutes, timeSpan.Seconds);

        if (PlayerPrefs.GetInt("Max_Life") > 0)
        {
            // 5. Lotar Vida.
            playerHealth = maxHealth;
        }
        else
        {
            // 5. Zerar Vida.
            playerHealth = 0;
        }

        if (player != null && playerHealth > 0 && timeGameSec > 0)
        {
            // 6. Criar Navinha Player.
            Instantiate(player, new Vector3(0, -2.5f, 0), Quaternion.identity);

            // 6.1. Mudar nome da Navinha para "Player".
            GameObject.Find("Player(Clone)").name = "Player";

            // 7. Posiciona no eixo Z zero.
            GameObject.Find("Player").GetComponent<Transform>().position = new Vector3(GameObject.Find("Player").GetComponent<Transform>().position.x, GameObject.Find("Player").GetComponent<Transform>().position.y, 0);

            // 8. Pegar Componente.
            playerScript = GameObject.Find("Player").GetComponent<Player>();

            // 9. Pegar Componente.
            laserScript = GameObject.Find("Laser_Gun").GetComponent<Laser>();
        }

        audioSource = GetComponent<AudioSource>();
        audioSource.clip = audioClip[UnityEngine.Random.Range(0, audioClip.Length)];

        textNivel.text = "Nível " + SceneManager.GetActiveScene().buildIndex.ToString();

    } // Start.

    // Update is called once per frame
    void Update()
    {
        textLife.text = PlayerPrefs.GetInt("Max_Life").ToString();

        if (PlayerPrefs.GetInt("Max_Life") < 1)
        {
            tempoFormatado = TimeSpan.FromTicks(Convert.ToInt64(PlayerPrefs.GetString("Tempo_Final"))).Subtract(TimeSpan.FromTicks(DateTime.Now.Ticks));
            if (tempoFormatado.Minutes < 1 && tempoFormatado.Seconds < 1)
            {
                PlayerPrefs.SetInt("Max_Life", PlayerPrefs.GetInt("Max_Life_Start_Game"));
                PlayerPrefs.SetString("Tempo_Final", "");
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
            }
            else if (panelCronometro != null)
            {
                panelCronometro.SetActive(true);
                textCronometro.text = string.Format("{0:D2}:{1:D2}", tempoFormatado.Minutes, tempoFormatado.Seconds);
            }
        }

        if (pauseGame)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }

        if (PlayerPrefs.GetInt("Max_Life") > 0 && !semTimeOver)
        {
            timeSpan = TimeSpan.FromSeconds(timeGameSec);
            timerCount.text = string.Format("{0:D2}:{1:D2}", timeSpan.Minutes, timeSpan.Seconds);
            Cronometre();
        }

        // 13. Tempo Restante - Caia para a direita.
        healthPercentual = playerHealth / maxHealth;

        // 14. Nao deixar a barra ficar negativo.
        if (healthPercentual < 0)
        {
            healthPercentual = 0;
        }

        healthBar.localScale = new Vector3(healthPercentual, healthBar.localScale.y, healthBar.localScale.z);

        if (PlayerPrefs.GetInt("Max_Life") > 0)
        {
            if (PlayerPrefs.GetInt("score_Temp") > PlayerPrefs.GetInt("ScoreLevel_" + SceneManager.GetActiveScene().buildIndex))
            {
                PlayerPrefs.SetInt("ScoreLevel_" + SceneManager.GetActiveScene().buildIndex, PlayerPrefs.GetInt("score_Temp"));

                // 16.1. Efeito que Representa o Novo Recorde.
                if (newRecord != null && !newRecordShowen)
                {
                    Instantiate(newRecord, transform.position, Quaternion.identity);
                    newRecordShowen = true;
                }
            }

            // 17. Score Atual.
            textScore.text = PlayerPrefs.GetInt("score_Temp").ToString();

            // 18. Max Score.
            if (PlayerPrefs.GetInt("score_Temp") >= maxScore)
            {
                // Efeitos Quando Atingiu Max Score.
                if (maxScoreOk != null && !maxScoreShowen)
                {
                    Instantiate(maxScoreOk, transform.position, Quaternion.identity);
                    maxScoreShowen = true;
                }

                // Som MaxScore.
                if (PlayerPrefs.GetInt("Mute_Sound") != 1 && !maxScoreSoundPlayed)
                {
                    audioSource.Play();
                    maxScoreSoundPlayed = true;
                }

                // Remover TAG para de criar lasers.
                GameObject.Find("Player").tag = "Untagged";

                if (!semTimeOver)
                {
                    // Liberar Adição.
                    if (nextLevelAds)
                    {
                        Invoke("ShowAds", 2);
                    }
                    else
                    {
                        Invoke("NextLevel", 4);
                    }
                }
                else
                {
                    // Liberar Adição.
                    if (nextLevelAds)
                    {
                        Invoke("ShowAds", 6);
                    }
                    else
                    {
                        Invoke("NextLevel", 10);
                    }
                }
            }
        }

        if (Input.GetKey(KeyCode.Escape))
        {
            Application.Quit();
        }

    } // Update.

    void Cronometre()
    {
        timeGameSec -= Time.deltaTime;
        // 3. Tempo Acabou.
        if (timeGameSec < 1f)
        {
            // 3.1. Nao deixar negativar o Temporizador.
            timeGameSec = 0;

            //4. Efeitos "Time Over".
            if (timeOver != null && !timeOverShowen)
            {
                Instantiate(timeOver, transform.position, Quaternion.identity);
                timeOverShowen = true;
            }

            //5. Som de Time Over.
            if (PlayerPrefs.GetInt("Mute_Sound") != 1 && !timeOverSoundPlayed)
            {
                audioSource.Play();
                timeOverSoundPlayed = true;
            }

            //6. Removi TAG para de criar lasers.
            GameObject.Find("Player").tag = "Untagged";

            // Liberar Adição.
            if (nextLevelAds)
            {
                Invoke("ShowAds", 3);
            }
            else
            {
                Invoke("NextLevel", 4);
            }
        }
    }

    // Next Level
    public void NextLevel()
    {
        SceneManager.LoadScene("Level_" + (SceneManager.GetActiveScene().buildIndex + 1).ToString());
    }

    // Player
    public void PlayerMove(float direction)
    {
        if (playerScript != null)
        {
            playerScript.horizontal = direction;
        }
    }

    public void PlayerFire(bool fire)
    {
        if (playerScript != null)
        {
            laserScript.atirar = fire;
        }
    }

    // Phaser Disparo 2 Laterais.
    public void PlayerFirePhaser()
    {
        if (GameObject.Find("Player") != null)
        {
            if (firePhaserLeft == true)
            {
                if (phaser != null)
                {
                    Instantiate(phaser, new Vector3(GameObject.Find("Player").GetComponent<Transform>().position.x - 0.35f, GameObject.Find("Player").GetComponent<Transform>().position.y, GameObject.Find("Player").GetComponent<Transform>().position.z), Quaternion.identity);

                }
                firePhaserLeft = false;
            }
            else
            {
                if (phaser != null)
                {
                    Instantiate(phaser, new Vector3(GameObject.Find("Player").GetComponent<Transform>().position.x + 0.35f, GameObject.Find("Player").GetComponent<Transform>().position.y, GameObject.Find("Player").GetComponent<Transform>().position.z), Quaternion.identity);
                }
                firePhaserLeft = true;
            }
        }
    }

    // Propaganda Intesticial.
    private void RequestInterstitial()
    {
        #if UNITY_ANDROID
            string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
        #elif UNITY_IPHONE
            string adUnitId = "ca-app-pub-3940256099942544/4411468910";
        #else
            string adUnitId = "unexpected_platform";
        #endif

        // Initialize an InterstitialAd.
        this.interstitial = new InterstitialAd(adUnitId);

        // Called when an ad request has successfully loaded.
        this.interstitial.OnAdLoaded += this.HandleOnAdLoaded;
        // Called when an ad request failed to load.
        this.interstitial.OnAdFailedToLoad += this.HandleOnAdFailedToLoad;
        // Called when an ad is shown.
        this.interstitial.OnAdOpening += this.HandleOnAdOpened;
        // Called when the ad is closed.
        this.interstitial.OnAdClosed += this.HandleOnAdClosed;
        // Called when the ad click caused the user to leave the application.
        this.interstitial.OnAdLeavingApplication += this.HandleOnAdLeavingApplication;

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the interstitial with the request.
        this.interstitial.LoadAd(request);

        /*
         
            *** Executar Propaganda: ShowAds

        */

    }

    // Liberar Propaganda Intersticial.
    public void ShowAds()
    {
        // Call the InterstitialAd and show it.
        if (this.interstitial.IsLoaded())
        {
            // Apresetar Ad.
            adsShowen = true;
            this.interstitial.Show();
        }
        else if (!adsShowen)
        {
            // Sem Ad carregado, segue para a proxima fase; com o Ad aberto, espera ele fechar.
            NextLevel();
        }
    }

    // Destroy Ad Intesticique.
    public void DestroyAds()
    {
        //Destrói Ad
        this.interstitial.Destroy();
    }

    // HandleOnAdLoaded.
    public void HandleOnAdLoaded(object sender, EventArgs args)
    {
        // Ad Loaded.
    }

    // HandleOnAdFailedToLoad.
    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        // Destrói o Ad que falhou e recarrega.
        DestroyAds();
        RequestInterstitial();
    }

    // HandleOnAdOpened
    public void HandleOnAdOpened(object sender, EventArgs args)
    {
        // Abriu o AD: guarda o som escolhido e silencia.
        muteSoundBeforeAd = PlayerPrefs.GetInt("Mute_Sound");
        PlayerPrefs.SetInt("Mute_Sound", 1);

    }

    // HandleOnAdClosed
    public void HandleOnAdClosed(object sender, EventArgs args)
    {
        // Fechou o Ad e inicia a proxima fase.
        PlayerPrefs.SetInt("Mute_Sound", muteSoundBeforeAd);
        
        // Destrói o Ad.
        DestroyAds();

        // Proxima Fase.
        NextLevel();
    }

    // HandleOnAdLeavingApplication
    public void HandleOnAdLeavingApplication(object sender, EventArgs args)
    {
        // Apertou em Acessar o Site.
        PlayerPrefs.SetInt("Mute_Sound", muteSoundBeforeAd);
    }

    // Vídeo Premiado
    private void RequestRewardBasedVideo()
    {
        #if UNITY_ANDROID
            string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
        #elif UNITY_IPHONE
            string adUnitId = "ca-app-pub-3940256099942544/1712485313";
        #else
            string adUnitId = "unexpected_platform";
        #endif

        // Called when an ad request has successfully loaded.
        this.rewardBasedVideo.OnAdLoaded += this.HandleRewardBasedVideoLoaded;
        // Called when an ad request failed to load.
        this.rewardBasedVideo.OnAdFailedToLoad += this.HandleRewardBasedVideoFailedToLoad;
        // Called when an ad is shown.
        this.rewardBasedVideo.OnAdOpening += this.HandleRewardBasedVideoOpened;
        // Called when the ad starts to play.
        this.rewardBasedVideo.OnAdStarted += this.HandleRewardBasedVideoStarted;
        // Called when the user should be rewarded for watching a video.
        this.rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
        // Called when the ad is closed.
        this.rewardBasedVideo.OnAdClosed += this.HandleRewardBasedVideoClosed;
        // Called when the ad click caused the user to leave the application.
        this.rewardBasedVideo.OnAdLeavingApplication += this.HandleRewardBasedVideoLeftApplication;

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the rewarded video ad with the request.
        this.rewardBasedVideo.LoadAd(request, adUnitId);
    }

    // O Vídeo Premiado é um só para todas as cenas: solta os handlers deste controlador.
    private void ReleaseRewardBasedVideo()
    {
        this.rewardBasedVideo.OnAdLoaded -= this.HandleRewardBasedVideoLoaded;
        this.rewardBasedVideo.OnAdFailedToLoad -= this.HandleRewardBasedVideoFailedToLoad;
        this.rewardBasedVideo.OnAdOpening -= this.HandleRewardBasedVideoOpened;
        this.rewardBasedVideo.OnAdStarted -= this.HandleRewardBasedVideoStarted;
        this.rewardBasedVideo.OnAdRewarded -= this.HandleRewardBasedVideoRewarded;
        this.rewardBasedVideo.OnAdClosed -= this.HandleRewardBasedVideoClosed;
        this.rewardBasedVideo.OnAdLeavingApplication -= this.HandleRewardBasedVideoLeftApplication;
    }

    void OnDestroy()
    {
        this.ReleaseRewardBasedVideo();
    }

    public void AssistirVideo()
    {
        if (this.rewardBasedVideo.IsLoaded())
        {
            this.rewardBasedVideo.Show();
        }
    }

    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        //Vídeo Carregado.
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        // Erro ao Carregar Vídeo.
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        // Vídeo Aberto.
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        // Vídeo Iniciado.
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        // Vídeo Fechado.
        this.ReleaseRewardBasedVideo();
        this.RequestRewardBasedVideo();
    }

    //Logica de reprodução do vídeo
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        PlayerPrefs.SetInt("Max_Life", PlayerPrefs.GetInt("Max_Life_Start_Game"));
        PlayerPrefs.SetString("Tempo_Final", "");
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        //Vídeo Aberto em outra janela.
    }
}
