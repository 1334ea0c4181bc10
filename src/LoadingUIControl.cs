/*
 * Drives the loading screen. On the first launch it shows a logo for three seconds. It then loads
 * the target scene asynchronously with activation held back, and moves a slider and percentage
 * text one point per frame up to the load progress and then to 100. It waits briefly for the
 * payment manager's init callback and finally lets the scene activate.
 */
using DG.Tweening;
using SolbeTro;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

    public class LoadingUIControl : MonoBehaviour
    {
        public static LoadingUIControl Instance;

        private GameObject logoGO;
        private Slider slider;
        private Text textProgress;
        private AnimatorManager animatorManager;
        private float progress;
        /// <summary>
        /// Set from Time.time in Awake. The payment wait at the end measures from here, so the logo
        /// time and the progress animation also count against maxWaitTime.
        /// </summary>
        private float st;
        private float maxWaitTime = 2f;
        void Awake()
        {
            Instance = this;

            slider = this.transform.Find("LoadingPanel/Slider").GetComponent<Slider>();
            textProgress = this.transform.Find("LoadingPanel/Slider/Text").GetComponent<Text>();
            logoGO = this.transform.Find("Image").gameObject;
            logoGO.SetActive(false);

            st = Time.time;
        }

        // Use this for initialization
        void Start()
        {
            // The scene to load is chosen from GlobalVarMgr.loadingSceneType, read once when the
            // coroutine starts.
            StartCoroutine(loadScene(GlobalVarMgr.loadingSceneType));

            //进度条动画
            animatorManager = this.transform.Find("LoadingPanel/Slider/HandleSlideArea/Handle/dxm_MX")
                .GetComponent<AnimatorManager>();
            animatorManager.Init();
            animatorManager.IsMoveForward = true;
            animatorManager.Run();
        }

        IEnumerator loadScene(LoadingType type)
        {
            // FirstEnter is cleared before the wait, so only the first load in a session shows the
            // logo.
            if (GlobalVarMgr.FirstEnter == true)
            {
                GlobalVarMgr.FirstEnter = false;
                logoGO.SetActive(true);
                yield return new WaitForSeconds(3);
                logoGO.SetActive(false);
            }

            AudioManger.Instance.StopAll();
            int displayProgress = 0, toProgress = 0;

            // If the type matches neither case, this default is loaded and no music is started
            // after StopAll.
            string sceneName = "RunScene";
            switch (type)
            {
                case LoadingType.type_runScene:
                    sceneName = "RunScene";
                    AudioManger.Instance.PlayMusic(AudioManger.MusicName.BG_Game);
                    break;
                case LoadingType.type_UIScene:
                    sceneName = "UI";
                    AudioManger.Instance.PlayMusic(AudioManger.MusicName.BG_UI);
                    break;
            }

            AsyncOperation op = SceneManager.LoadSceneAsync(sceneName);
            // With activation held back, Unity keeps progress at 0.9 until activation is allowed.
            // That is why the loop below tests for 0.9 and not 1.
            op.allowSceneActivation = false;

            while (op.progress < 0.9f)
            {
                toProgress = (int)(op.progress * 100);
                // The display advances one percent per frame toward the real value. For example,
                // progress 0.45 gives toProgress 45, and the bar climbs from its current value to
                // 45 over that many frames.
                while (displayProgress < toProgress)
                {
                    ++displayProgress;
                    slider.value = displayProgress / 100.0f;
                    textProgress.text = "" + displayProgress + "%";
                    yield return new WaitForEndOfFrame();
                }
                yield return null;
            }

            // Once the real load reaches 0.9, the last stretch from about 90 up to 100 is animated
            // the same way so the bar ends full.
            toProgress = 100;
            while (displayProgress < toProgress)
            {
                ++displayProgress;
                slider.value = displayProgress / 100.0f;
                textProgress.text = "" + displayProgress + "%";
                yield return new WaitForEndOfFrame();
            }

            //等待华为回调
            while (PayBuildPayManage.Instance.isInitCallBacked == false && PayBuildPayManage.Instance.isIniting == true
                && (Time.time - st) <= maxWaitTime)
            {
                // Waits frame by frame only while the payment manager is initialising and has not
                // called back, and only until maxWaitTime seconds after Awake. If the logo and bar
                // already took 4 s, the 2 s limit has passed and this exits at once.
                yield return 0;
            }
            // Marks initialisation as no longer running, whether or not the callback arrived.
            PayBuildPayManage.Instance.isIniting = false;

            op.allowSceneActivation = true;
        }
    }
