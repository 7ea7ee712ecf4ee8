/*
 * Bridges Unity to the Android activity: every Java call goes through the static s_jo activity
 * handle, which AndroidSingle fetches when Init runs, so Init must come before any ad, pay or
 * custom call. Two integer switches decide a GameType, and that type gates ads and a background
 * coroutine that shows the push ad only while the MainMenu scene is active. The class also keeps
 * per-scene first-visit flags, a daily check stored in PlayerPrefs, random odds checks, and a pay
 * path that maps an ItemId to a code before calling order_pay. Access normally goes through the
 * lazily created, persistent Inter instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

// Unity外调Android
public class ExternalAndroidController : MonoBehaviour
{
    static ExternalAndroidController inter;
    private string CompanyName;
    private string ProductName;
    /// <summary>
    /// On first access creates a GameObject named ExternalAndroidController with this component and
    /// reuses it after that; because it survives scene loads, messages sent to that object name
    /// keep finding it.
    /// </summary>
    public static ExternalAndroidController Inter
    {
        get
        {
            if (inter == null)
            {
                GameObject controllerObject = new GameObject();
                controllerObject.name = "ExternalAndroidController";
                controllerObject.AddComponent(typeof(ExternalAndroidController));
                DontDestroyOnLoad(controllerObject);
                inter = controllerObject.GetComponent<ExternalAndroidController>();
            }
            return inter;
        }
    }

    #region 游戏状态类型
    public enum GameType
    {
        Default = 0,
        SHENHEBAO = 1,
        GUANGGAOBAO = 2,
        HEIBAO = 3
    }
    private GameType gameType = GameType.SHENHEBAO;
    /// <summary>
    /// Recomputed on each read from the two switches: (0,0) gives SHENHEBAO, (1,0) GUANGGAOBAO and
    /// (1,1) HEIBAO. The pair (0,1) matches no rule and returns the last stored type, which is
    /// SHENHEBAO until another rule has fired.
    /// </summary>
    public GameType G_gameType
    {
        get
        {
            if (GetAdSwitch == 0 && GetHbSwitch == 0)
                gameType = GameType.SHENHEBAO;
            if (GetAdSwitch == 1 && GetHbSwitch == 0)
                gameType = GameType.GUANGGAOBAO;
            if (GetAdSwitch == 1 && GetHbSwitch == 1)
                gameType = GameType.HEIBAO;
            return gameType;
        }
    }
    public bool AllowShowAd
    {
        get {
            if (G_gameType == GameType.GUANGGAOBAO || G_gameType == GameType.HEIBAO)
            {
                return true;
            }
            else
                return false;
        }
    }
    #endregion

    #region 计费

    [HideInInspector]
    public static AndroidJavaObject s_jo;
    [HideInInspector]
    public GameObject m_target;
    [HideInInspector]
    public mmFunc m_mmF;
    [HideInInspector]
    public bool m_isNextCycle;

    [HideInInspector] //购买数量
    public int m_count = 1;
    /// <summary>
    /// 支付代码
    /// </summary>
    [HideInInspector]
    public ItemId M_PayCode
    {
        get { return m_payCode; }
        set { this.m_payCode = value; }
    }
    [HideInInspector]
    private static Dictionary<ItemId, string> s_payCodes = null;
    [HideInInspector]
    private ItemId m_payCode;
    #endregion



    #region 概率控制属性
    private bool obAdOdds0 = false,
                 obAdOdds1 = false,
                 obAdOdds2 = false,
                 obAdOdds3 = false;                  
    /// <summary>
    /// Each odds value is out of 10: a read of ObOddsN draws an integer from 1 to 10, since the int
    /// overload of Range excludes 11, and succeeds when it is at most oddsN. So odds0 = 2 succeeds
    /// 20% of the time, 0 never and 10 always.
    /// </summary>
    [SerializeField]
    private int odds0 = 2,               // [1-10],
                odds1 = 1,
                odds2 = 2,
                odds3 = 3;
    [HideInInspector]
    public bool ObOdds0
    {
        get 
        {
            obAdOdds0 = false;
            // Every read draws anew, so two reads in the same frame can disagree.
            if (UnityEngine.Random.Range(1, 11) <= odds0)
                obAdOdds0 = true;
            return obAdOdds0;
        }
    }
    [HideInInspector]
    public bool ObOdds1
    {
        get
        {
            obAdOdds1 = false;
            if (UnityEngine.Random.Range(1, 11) <= odds1)
                obAdOdds1 = true;
            return obAdOdds1;
        }
    }
    [HideInInspector]
    public bool ObOdds2
    {
        get 
        {
            obAdOdds2 = false;
            if (UnityEngine.Random.Range(1, 11) <= odds2)
                obAdOdds2 = true;
            return obAdOdds2;
        }
        
    }
    [HideInInspector]
    public bool ObOdds3
    {
        get
        {
            obAdOdds3 = false;
            if (UnityEngine.Random.Range(1, 11) <= odds3)
                obAdOdds3 = true;
            return obAdOdds3;
        }
    }
    #endregion



    #region 开关广告属性

    private int AdSwitch = 1;
    public int SetAdSwitch
    {
        set 
        {
            AdSwitch = value;
        }
    }
    public int GetAdSwitch
    {
        get 
        {
            return AdSwitch;
        }
    }
    #endregion
    #region 开关黑包属性
    private int HbSwitch = 0;
    public int SetHbSwitch
    {
        set
        {
            HbSwitch = value;
        }
    }
    public int GetHbSwitch
    {
        get
        {
            return HbSwitch;
        }
    }
    #endregion

    #region 场景管理

    /// <summary>
    /// The scene name both coroutines compare against; if that scene is renamed, first-load
    /// detection and the push-ad toggle no longer match.
    /// </summary>
    private const string SceneName = "MainMenu";
    public bool FirstOpenGame = false;
    public bool InitComplete = false;
    public List<bool> OnFirstOpenScenes = new List<bool>();

    #endregion
    // 实例化
    public void Init()
    {
        // Returns early only after TestFirstOpen has set InitComplete.
        if (InitComplete)
            return;
        // Must come first, because every later Java call uses the s_jo handle it sets.
        AndroidSingle();
        //注册回调对象
        OBTC(this.gameObject.name);
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        UnityEngine.Debug.Log("Unity====开关值_ AD：" + GetAdSwitch + "；HB：" + GetHbSwitch);
        //重置初始场景
        for (int i = 0; i < SceneManager.sceneCountInBuildSettings; i++)
        {
            // One flag per scene in the build, indexed by build index, all starting true for
            // GetOnFirstOpenScene.
            OnFirstOpenScenes.Add(true);
        }
        // 启动游戏验证协程
        StartCoroutine(TestFirstOpen());
        // 启动内推协程
        if (G_gameType != GameType.SHENHEBAO)
        {
            // The push-ad toggle runs only for the ad-enabled types, judged by the switch values
            // at this moment.
            StartCoroutine(NTController());
        }
    }
    //判断游戏第一次运行
    private IEnumerator TestFirstOpen()
    {
        StopCoroutine(TestFirstOpen());  
        FirstOpenGame = true;
        for (float i = 0; ; i += Time.deltaTime)
        {
            yield return 0;
            // Waits frame by frame until the menu scene is active, then one more second before
            // marking the first load done.
            if (SceneManager.GetActiveScene().name == SceneName)
            {
                yield return new WaitForSeconds(1);//等待游戏内置初始化
                FirstOpenGame = false;
                InitComplete = true;
                UnityEngine.Debug.Log(SceneManager.GetActiveScene().name + "===First loaded complete===");
                break;
            }
            if (i >= 10f)
            {
                StopCoroutine(TestFirstOpen());
            }
        }
        


    }
    // 内推隐藏和显示功能    
    private IEnumerator NTController()
    {
        bool isOn = true;
        // Polls every 0.2 seconds without end. isOn is true while a show is pending, so showPushAd
        // is sent once on entering the menu and hidePushAd once on leaving it, not on every poll.
        for (float i = 0f; ; i += Time.deltaTime)
        {
            if (SceneManager.GetActiveScene().name == SceneName)
            {
                if (isOn)
                {
                    OBNT();
                    isOn = false;
                }
            }
            else
            {
                if (!isOn)
                {
                    CLNT();
                    isOn = true;
                }
            }
            yield return new WaitForSeconds(0.2f);
        }
    }

    /// <summary>
    /// 广告开启API,默认调用相应渠道编号的广告
    /// </summary>
    public void ObAd()
    {
        // Requests channel "0" when AdSwitch is 1 or the derived type is not SHENHEBAO; the review
        // build, with the ad switch off, only logs the switch value.
        if (GetAdSwitch == 1 || G_gameType != GameType.SHENHEBAO)
        {
            UnityEngine.Debug.Log("=========广告内容开启");
            // Caller
            s_jo.CallStatic("PlayAd", "0");
        }
        else
        {
            UnityEngine.Debug.Log("Unity============请求广告失败； 广告开关值：" + GetAdSwitch);
        }
    }
    /// <summary>
    /// 广告开启API,指定相应渠道编号的广告
    /// </summary>
    /// <param name="n">指定渠道编号</param>
    public void ObAd(string n)
    {
        UnityEngine.Debug.Log("=========启用自定义广告  编号:" + n);
        // Caller
        s_jo.CallStatic("PlayAd", n);
    }
    /// <summary>
    /// 自定义函数
    /// </summary>
    /// <param name="methodName">方法名</param>
    /// <param name="argument">参数</param>
    public void UserDefined(string methodName, string argument = "0")
    {
        // methodName names a static method on the current activity, which receives one string
        // argument ("0" when omitted).
        UnityEngine.Debug.Log("=========启用自定义Java函数 方法名  " + methodName + "参数:" + argument);
        // Caller
        s_jo.CallStatic(methodName, argument);
    }
    /// <summary>
    /// 自定义泛型入口返回
    /// </summary>
    /// <typeparam name="T">返回值类型</typeparam>
    /// <param name="methodName">方法名</param>
    /// <param name="argument">参数</param>
    /// <returns></returns>
    public T UserDefined<T>(string methodName, string argument = "0")
    {
        // Returns the Java method's result converted to T by AndroidJavaObject.CallStatic, so T
        // must be a type that call supports.
        UnityEngine.Debug.Log("=========启用自定义Java函数 方法名  " + methodName + "参数:" + argument);
        // Caller
        return s_jo.CallStatic<T>(methodName, argument);
    }

    //连擎(请求)
    public void OBLB(string i)
    {
        s_jo.CallStatic("offical_pay", i);
    }
    //连擎(确认)
    public void OBQR(string i)
    {
        s_jo.CallStatic("readly_pay", i);
    }

    public void OBNT()
    {
        UnityEngine.Debug.Log("Unity展示内推");
        s_jo.CallStatic("showPushAd");
    }

    public void CLNT()
    {
        UnityEngine.Debug.Log("Unity关闭内推");
        s_jo.CallStatic("hidePushAd");
    }

    public void Exit()
    {
        UnityEngine.Debug.Log("Unity退出游戏");
        try
        {
            // If the Java call throws, the app is quit through Application.Quit and the exception
            // is rethrown to the caller.
            s_jo.CallStatic("ExitGame");
        }
        catch (Exception)
        {
            Application.Quit();
            throw;
        }
    }

    #region 获取渠道
    public string TheChannel = "default";
    /// <summary>
    /// Only logs; the channel arrives when the Android side calls SetTheChannel on this object, and
    /// until then TheChannel stays "default".
    /// </summary>
    private void OBTC(string id)
    {
        UnityEngine.Debug.Log("Unity====Start get The Channel");
        UnityEngine.Debug.Log("Unity====Please SendMassage to 《SetTheCannel(channel)》");
    }
    // Android 回调
    public string SetTheChannel(string channel)
    {
        UnityEngine.Debug.LogWarning("Unity====Get The Channel  type = " + channel);
        TheChannel = channel;
        return TheChannel;
    }
    #endregion


    #region 日期相关

    /// <summary>
    /// 判断当天
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public static bool isNewDay(string type)
    {

        // The key holds a slash-separated list of long date strings. The first call on a given day
        // appends today's date and returns true, and later calls that day find it and return
        // false. The stored string grows by one date per new day, and the date format follows the
        // device culture.
        if (!PlayerPrefs.GetString(type).Contains(DateTime.Now.ToLongDateString()))
        {
            string day = PlayerPrefs.GetString(type);
            PlayerPrefs.SetString(type, day + "/" + DateTime.Now.ToLongDateString());
            return true;
        }
        else
        {
            return false;
        }
    }

    #endregion


    #region 场景是否首次加载
    /// <summary>
    /// 场景结构专属
    /// </summary>
    /// <param name="buildIndex"></param>
    /// <returns></returns>
    public bool GetOnFirstOpenScene(int buildIndex)
    {
        // For the active build index, returns true once and then false. For any other index it
        // returns the flag without clearing it. The index must be valid and Init must have run, or
        // the list indexer throws.
        if (buildIndex == SceneManager.GetActiveScene().buildIndex)
        {
            if (OnFirstOpenScenes[buildIndex])
            {
                OnFirstOpenScenes[buildIndex] = false;
                UnityEngine.Debug.Log("Unity==场景首次运行");
                return true;
            }
            else
            {
                UnityEngine.Debug.Log("Unity==场景场景已经运行");
                return false;
            }
        }
        else
        {
            UnityEngine.Debug.Log("Unity==场景编号不匹配");
            return OnFirstOpenScenes[buildIndex];
        }
        
    }
    #endregion

    #region 安加计费相关

    /// <summary>
    /// 程序计算的处理
    /// </summary>
    public void mmHandle()
    {
        //检查参数是否合理
        print("dasdas");
        // The dictionary indexer throws if m_payCode has no entry or AndroidSingle has not yet
        // filled s_payCodes.
        string strItemId = s_payCodes[m_payCode];
        print("duanle");
        if (strItemId == null || strItemId == "")
        {
            Debug.LogError("get item id error!!!!");
            return;
        }
        print("dsadasdasd");
        // Defaults the callback target to this object; the target and m_count are only logged
        // here.
        if (m_target == null)
        {
            m_target = this.gameObject;
        }
        print("dsadasdasd");

        string strCallFunc = m_mmF.ToString();
        Debug.Log("mm function name : " + strCallFunc + "!!!!");
        Debug.Log("item id : " + strItemId);
        Debug.Log("callBack object name : " + m_target.name);
        Debug.Log("buy count : " + m_count);
        // Only mmPay sends a request, calling order_pay with the mapped code; other mmFunc values
        // stop after the logs.
        switch (m_mmF)
        {
            case mmFunc.mmPay:
                //支付计费
                s_jo.CallStatic("order_pay", strItemId);
                break;
        }
    }

    #endregion

    #region 安卓配置

    public void AndroidSingle()
    {
        // s_jo is static, so the activity is fetched once per app session and shared by every
        // instance.
        if (s_jo == null)
        {
            AndroidJavaClass _android = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); //该类带完整路径，不是随便写的
            s_jo = _android.GetStatic<AndroidJavaObject>("currentActivity");
            if (s_jo == null)
            {
                Debug.LogError("get static object fail***");
            }
            else
            {
                Debug.Log("jni init finish");
            }
        }
        // Filled once with three entries; an ItemId without an entry makes mmHandle throw.
        if (s_payCodes == null)
        {
            s_payCodes = new Dictionary<ItemId, string>();
            s_payCodes.Add(ItemId.item1, "YOUR_PAYCODE_1");
            s_payCodes.Add(ItemId.item2, "YOUR_PAYCODE_2");
            s_payCodes.Add(ItemId.item3, "YOUR_PAYCODE_3");
            Debug.Log("mm payCodes init finish");
        }
    }

    #endregion

}
