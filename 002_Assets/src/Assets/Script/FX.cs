/*
 * Bridges the game to a native platform layer reached through MainDataManager.instance.LGBehavior.
 * Every request is a WC with a serviceId, a random numeric transactionId and a JSON body, sent
 * with callNative; the JSON string that comes back is turned into an XC by ParseResponse. Startup
 * runs B(Action), then sets up the listener handlers and sends addListener before the init
 * callback fires. Login outcomes arrive later through those listeners, mainly C(string) on success
 * and G(string) on failure, and continue through getAggregatedInfo and setClientInfoToPush. A
 * purchase chains product info, a server payment order, a token verify and doInAppPurchase, ending
 * when J(string) receives the billing result, and each asynchronous step relies on instance fields
 * the previous one set.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using GameCore;

namespace A
{
    public sealed partial class FX : FU
    {
        /// <summary>
        /// B and C take the default values 0 and 1, and D is set explicitly to -1.
        /// </summary>
        public enum EX { B, C, D = -1 }

        /// <summary>
        /// Set by B(Action) and invoked from OnAddListenerResult once the addListener round trip
        /// completes, whatever status that second response carries.
        /// </summary>
        private Action initCallback;
        /// <summary>
        /// loginSuccessCallback and loginCancelCallback are replaced on every login call
        /// B(GameObject, ...). logoutCallback is set by C(Action), and leadLineLoginCallback by the
        /// lead-login B(Action, bool).
        /// </summary>
        private Action loginSuccessCallback, loginCancelCallback, logoutCallback, leadLineLoginCallback;
        /// <summary>
        /// Receives the productId to displayPrice map in price-list mode. RequestProductInfo calls
        /// B(ArrayList) without it, so starting a purchase resets it to null.
        /// </summary>
        private Action<Dictionary<string, string>> productsInfoCallback;
        /// <summary>
        /// Written by OnPaymentOrderResult after a successful order and read by H(). H() therefore
        /// needs a completed order first; otherwise this field is null when H dereferences it.
        /// </summary>
        private VLB paymentOrderResult;

        /// <summary>
        /// The product being bought. It is set by both B(MMB) overloads and read later by
        /// RequestPaymentOrder, H() and J(string), so a second purchase started mid-flow replaces
        /// it for the first one too.
        /// </summary>
        private MMB purchaseProduct;

        /// <summary>
        /// Selects the mode of OnProductsInfoResult: non-empty means a purchase lookup, null or
        /// empty means a plain price list. It is cleared on every product-info result, success or
        /// failure.
        /// </summary>
        private string purchaseProductId;

        /// <summary>
        /// Holds the id list of the most recent B(ArrayList) call.
        /// </summary>
        private ArrayList requestedProductIds;

        /// <summary>
        /// One-shot completion callback for a purchase. Every terminal path invokes it and then
        /// sets it to null: product-info failure, price-list completion, order failure, verify
        /// failure and the billing result in J(string).
        /// </summary>
        private Action purchaseFinishedCallback;

        /// <summary>
        /// The token is written from the login response in C(string), sent in getAggregatedInfo and
        /// in the verify call, and cleared to null by logout.
        /// </summary>
        private string verifyTokenValue;
        /// <summary>
        /// -1 is the value before login, after logout and when loginType fails to parse. Type 0
        /// sends isLine true and the non-guest verify label, and type 1 is the only type allowed to
        /// start lead login.
        /// </summary>
        private int loginTypeValue = -1;
        private string userIdValue;
        private string profileValue;
        private string displayNameValue;
        /// <summary>
        /// These two hold the currency and price strings chosen in OnProductsInfoResult. Both are
        /// reset to empty first, so a product missing from the response is ordered with empty
        /// strings.
        /// </summary>
        private string purchaseCurrencyValue;
        private string purchasePriceValue;

        /// <summary>
        /// One shared generator supplies every transactionId in this class, each drawn from 0 to
        /// 99,999,999 and sent without zero padding.
        /// </summary>
        private System.Random random = new System.Random();

        /// <summary>
        /// Sent as connectionTimeout in the init request.
        /// </summary>
        public int cho = 10000;

        /// <summary>
        /// Sent as gcmProjectNumber in the init request.
        /// </summary>
        public string chp = "YOUR_GCM_PROJECT_NUMBER";

        /// <summary>
        /// Starts empty and is set by set_B or by the serverAddress block of a login response.
        /// </summary>
        private string serverAddress = string.Empty;
        /// <summary>
        /// Defaults used until LoadMessageSettings finds non-empty define values. The two template
        /// ids contain a {lang} token that the send methods replace with the chosen language.
        /// </summary>
        private List<string> availableMessageLanguages = new List<string> { "ja", "en" };
        private string defaultMessageLanguage = "en";
        private string inviteTemplateId = "TRP_template_invite_{lang}";
        private string giftTemplateId = "TRP_template_gift_{lang}";


        /// <summary>
        /// When false, the board, notice, language, terms, help and lead-login request methods
        /// return at once without sending anything.
        /// </summary>
        public static bool chm = true;
        /// <summary>
        /// chr receives the purchase currency and price in J(string), and chs receives the product
        /// seq and parsed price.
        /// </summary>
        public static GX chr = new GX();
        public static HX chs = new HX();
        /// <summary>
        /// Built with the same app id and config key strings that the init request sends.
        /// </summary>
        public static IX cht = new IX("YOUR_APP_ID", "YOUR_CONFIG_KEY");
        #region DL sync server

        /// <summary>
        /// Only read by gfy and written by B(bool); nothing else in this class branches on it.
        /// </summary>
        private bool isSyncServer;

        public void set_B(string address)
        {
            this.serverAddress = address;
        }

        public string get_B()
        {
            if (this.serverAddress.EndsWith("/"))
            {
                this.serverAddress = this.serverAddress.Remove(this.serverAddress.Length - 1);
            }
            return this.serverAddress;
        }

        public bool gfy()
        {
            return this.isSyncServer;
        }

        public void B(bool enabled)
        {
            this.isSyncServer = enabled;
        }

        /// <summary>
        /// Stores the address and then calls onComplete synchronously with "COMPLETE". A null
        /// onComplete therefore throws after the address has already been saved.
        /// </summary>
        public void B(string address, Action<string> onComplete)
        {
            this.set_B(address);
            onComplete("COMPLETE");
        }
        #endregion


        #region
        public string mVerifyToken
        {
            get { return verifyTokenValue; }
            set { verifyTokenValue = value; }
        }
        public int mLoginType
        {
            get { return loginTypeValue; }
            set { loginTypeValue = value;  }
        }

        public string mID
        {
            get { return userIdValue; }
            set { userIdValue = value; }
        }
        public string mProfile
        {
            get { return profileValue; }
            set { profileValue = value; }
        }

        public string mDisplayName
        {
            get { return displayNameValue; }
            set { displayNameValue = value; }
        }
        #endregion

        #region initSDK

        /// <summary>
        /// Starts the init handshake. It clears the native bridge, sends the four init parameters,
        /// and routes the reply through OnInitResponse to HandleResponse, which records the country
        /// code, and then to OnInitResult.
        /// </summary>
        public void B(Action onInitialized)
        {
            LC.B(false);
            GameLog.Print("initSDK");
            var parameters = new Dictionary<string, object>();
            parameters.Add("appId", "YOUR_APP_ID");
            parameters.Add("configKey", "YOUR_CONFIG_KEY");
            parameters.Add("connectionTimeout", cho);
            parameters.Add("gcmProjectNumber", chp);

            // Stored before the call, because the callback is only invoked two responses later
            // from OnAddListenerResult.
            this.initCallback = onInitialized;

            global::LGUnityBehavior lb = MainDataManager.instance.LGBehavior;
            lb.clear();

            WC requestModel = new WC();
            requestModel.serviceId = "init";
            requestModel.transactionId = random.Next(0, 100000000).ToString();
            requestModel.request = this.ToJson(parameters);

            lb.callNative(OnInitResponse, requestModel);
        }

        /// <summary>
        /// A non-zero status stops the chain here, so the init callback never runs. On success, the
        /// eight listener handlers are assigned before addListener is sent, so any event raised
        /// after registration finds them set.
        /// </summary>
        private void OnInitResult(XC response)
        {
            GameLog.Print("addListener");
            var lb = MainDataManager.instance.LGBehavior;
            if (response.status != 0) { return; }
            lb.onGameStart = this.OnGameStart;
            lb.onGamePause = this.OnGamePause;
            lb.onGameResume = this.OnGameResume;
            lb.onGameRestart = this.OnGameRestart;
            lb.onGameExit = this.OnGameExit;
            lb.onNoticeResult = this.OnNoticeResult;
            lb.onInAppBillingResult = this.OnInAppBillingResult;
            lb.reverseCallbackFromCore = this.OnReverseCallback;
            WC request = new WC();
            request.serviceId = "addListener";
            request.transactionId = random.Next(0, 100000000).ToString();
            lb.callNative(OnAddListenerResponse, request);
        }

        /// <summary>
        /// Runs the init callback whatever status the addListener reply carried.
        /// </summary>
        private void OnAddListenerResult(XC response)
        {
            if (this.initCallback != null) { this.initCallback(); }
        }
        #endregion
        #region callback
        /// <summary>
        /// Handles the game-start listener event, the success path for login command 100 and
        /// lead-login command 101. It stores the token, login type and server address, then either
        /// continues to getAggregatedInfo for 100 or finishes the lead login for 101.
        /// </summary>
        public void C(string json)
        {
            GameLog.Print("callback onGameStart");
            XC responseModel = this.ParseResponse(json);

            if (responseModel.status == 0)
            {
                GameLog.Print("Success!! serviceId:" + responseModel.serviceId);
                // login
                if (responseModel.command == 100 || responseModel.command == 101)
                {
                    this.mVerifyToken = XB.Y(responseModel.RstMsg.get_C("verifyToken"));
                    GameLog.Print("<<Login>>mVerifyToken received");
                    // The login type is only saved to prefs when it parses. A missing or
                    // non-numeric value resets the in-memory type to -1 but leaves the previously
                    // saved pref untouched.
                    int parsedLoginType = -1;
                    if (Int32.TryParse(XB.Y(responseModel.RstMsg.get_C("loginType")), out parsedLoginType))
                    {
                        this.mLoginType = Int32.Parse(XB.Y(responseModel.RstMsg.get_C("loginType")));
                        PlayerPrefsUtil.SetInt("LINE_LOGIN_TYPE", this.mLoginType, true);
                    }
                    else
                    {
                        this.mLoginType = -1;
                    }

                    // FIRST_LOGIN is set only when absent. Logout deletes it, so the next login
                    // sets it again.
                    if ((PlayerPrefsUtil.GetInt("FIRST_LOGIN", -1, true)) == -1)
                    {
                        PlayerPrefsUtil.SetInt("FIRST_LOGIN", 1, true);
                    }

                    System.Threading.Thread.Sleep(1000);

                    // For type 1 the profile and mid come from this login response. Other types
                    // get them later in D(XC) from the aggregated-info reply.
                    if (this.mLoginType == 1)
                    {
                        XB profile = responseModel.RstMsg.get_C("profile");
                        this.mID = XB.Y(profile.get_C("mid"));
                        this.mProfile = profile.ToString();
                    }
                    // When the response carries a serverAddress object, its GAMESERVER_ADDRESS
                    // entry replaces the stored address.
                    XB address = responseModel.RstMsg.get_C("serverAddress");
                    if (XB.S(address, null))
                    {
                        GameLog.Print("serverADDR: " + address.ToString());
                        this.set_B(XB.Y(address.get_C("GAMESERVER_ADDRESS")));
                    }

                    // For command 101 the bridge is cleared and OnSetClientInfoToPushResult
                    // receives this same response. Because its command is 101, that handler goes
                    // straight to Q(), skipping the loginSuccessCallback.
                    if (responseModel.command == 101)
                    {
                        PlayerPrefsUtil.SetInt("FIRST_LOGIN", 1, true);
                        PlayerPrefsUtil.SetInt("LEAD_LINE_LOGIN", 1, true);
                        PlayerPrefsUtil.DeleteKey("CHECK_LEAD_LINE", true);
                        global::LGUnityBehavior lb = MainDataManager.instance.LGBehavior;
                        lb.clear();
                        this.OnSetClientInfoToPushResult(responseModel);
                    }
                    else
                    {
                        // Command 100 continues to C(), whose reply reaches D(XC) and then
                        // setClientInfoToPush before the success callback.
                        this.C();
                    }
                }
            }
        }

        /// <summary>
        /// Reset at the start of every HandleResponse and set only for status 21, so it reflects
        /// just the latest response routed through HandleResponse. While it is true, C(Action)
        /// logout returns without doing anything.
        /// </summary>
        private bool isAuthError = false;

        /// <summary>
        /// Pairs the pause and resume events, so a resume that was not preceded by a pause does not
        /// show the notice.
        /// </summary>
        private bool isPaused;

        public void D(string json)
        {
            GameLog.Print("callback onGamePause :" + json);
            this.isPaused = true;
        }

        /// <summary>
        /// After a pause, resuming calls M() to request the notice. The flag is cleared either way,
        /// so two resumes in a row show it only once.
        /// </summary>
        public void E(string json)
        {
            GameLog.Print("callback onGameResume :" + json);
            if (this.isPaused)
            {
                this.M();
            }
            this.isPaused = false;
        }

        /// <summary>
        /// Handles the game-restart listener event, which reports failures. Init-level status codes
        /// show an alert whose confirm quits the app. Otherwise command 100 handles a failed login
        /// and command 101 a failed lead login.
        /// </summary>
        public void G(string json)
        {
            System.Threading.Thread.Sleep(1000);
            GameLog.Print("callback onGameRestart :" + json);

            XC response = this.ParseResponse(json);
            if (response.status != 0)
            {
                var reInitGameCallback = new MainViewController.confirmCallBack(() => { this.OnReinitConfirm(); });
                String msg = String.Empty;
                // Statuses AD.P and AD.E, and any status not listed, leave msg empty and fall
                // through to the command checks below.
                switch (response.status)
                {
                    case (Int32)AD.I: msg = MR.B("서비스 점검 중입니다."); break;
                    case (Int32)AD.J: msg = MR.B("새로운 버전이 발견되었습니다. 업데이트 후 이용해주세요."); break;
                    case (Int32)AD.H: case (Int32)AD.Q: case (Int32)AD.R:msg = MR.B("게임 초기화 중 문제가 발견되었습니다. 게임을 재시작해야합니다."); break;
                    case (Int32)AD.P: case (Int32)AD.E:
                        break;
                }
                if (msg != string.Empty)
                {
                    MainViewController.AlertError(msg, reInitGameCallback, 0);
                    return;
                }

                if (response.command == 100)
                {
                    // Status 10 or 11 on login runs the cancel callback directly. Any other status
                    // shows an alert whose confirm, OnReloginConfirm, runs the same cancel
                    // callback.
                    if (response.status == 10 || response.status == 11)
                    {
                        if (loginCancelCallback != null)
                        {
                            loginCancelCallback();
                        }
                    }
                    else
                    {
                        var reLoginCallback = new MainViewController.confirmCallBack(() => { this.OnReloginConfirm(); });
                        MainViewController.AlertError(MR.B("로그인에 실패하였습니다. 확인 후 다시 시도해 주세요."), reLoginCallback, 0.2f);
                    }
                }
                else if (response.command == 101)
                {
                    // Any status other than 10 shows the response msg, unless it is empty or
                    // starts with "FAILED_", in which case a generic text is shown. It then
                    // retries lead login with skipConfirm true, keeping the same callback. Status
                    // 10 runs the callback once and clears it.
                    if (response.status != 10)
                    {
                        msg = XB.Y(response.RstMsg.get_C("msg"));
                        if (!string.IsNullOrEmpty(msg) && !msg.StartsWith("FAILED_"))
                        {
                            MainViewController.ToastAlert(msg);
                        }
                        else
                        {
                            MainViewController.ToastAlert(MR.B("로그인에 실패하였습니다. 확인 후 다시 시도해 주세요."));
                        }
                        this.B(leadLineLoginCallback, true);
                    }
                    else
                    {
                        if (leadLineLoginCallback != null)
                        {
                            leadLineLoginCallback();
                            leadLineLoginCallback = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// On an exit event with a non-zero status, only command 100 quits the app through P();
        /// other commands are ignored.
        /// </summary>
        public void H(string json)
        {
            GameLog.Print("callback onGameExit :" + json);
            XC response = this.ParseResponse(json);
            if (response.status != 0)
            {
                if (response.command == 100)
                {
                    this.P();
                }
            }
        }
        public void I(string json)
        {
            GameLog.Print("callback onNoticeResult :" + json);
        }

        /// <summary>
        /// Handles the in-app billing listener event that ends a purchase. Loading and the finish
        /// callback are released before the payload is parsed, so they run even for a failed or
        /// empty result.
        /// </summary>
        public void J(string json)
        {
            MainViewController.forceLoadingEnd();

            if (purchaseFinishedCallback != null)
            {
                purchaseFinishedCallback();
                purchaseFinishedCallback = null;
            }

            GameLog.Print("callback onInAppBillingResult :" + json);
            var response = ParseResponse(json);
            String msg = null;
            if (response.status == 0)
            {
                // A successful payment reports the currency and price, hands the seq and price to
                // chs, and closes the payment layer on the "00_Common" object.
                global::MainDataManager.GetEquipCharManager().B(MEB.VBB.C);
                XB error = response.RstMsg.get_C("error");
                // The error.statusMessage text of a success reply is shown as the toast, and a
                // fixed completion text is used only when it is empty.
                msg = error.get_C("statusMessage").get_D();
                if (string.IsNullOrEmpty(msg))
                {
                    msg = MR.B("결제가 완료되었습니다.");
                }

                chr.D(purchaseCurrency, purchasePrice);
                float value = 0;
                // float.TryParse uses the current culture, so a price such as "1.200" can read
                // differently by locale. When parsing fails, chs.B is skipped but the rest of the
                // success path still runs.
                if (float.TryParse(purchasePrice, out value))
                {
                    chs.B(purchaseProduct.CASH_PRODUCT_SEQ.ToString(), value, value, purchaseCurrency, global::MainDataManager.GetEquipCharManager().gmn().ACCOUNT_LV);
                }

                GameObject.Find("00_Common").GetComponent<MainViewController>().closePaymentGemLayer();
            }
            else
            {
                // On failure the response msg is toasted, with a fixed cancellation text when it
                // is empty.
                msg = XB.Y(response.RstMsg.get_C("msg"));
                if (string.IsNullOrEmpty(msg))
                {
                    msg = MR.B("결제가 취소되었습니다.");
                }
            }
            if (!string.IsNullOrEmpty(msg))
            {
                MainViewController.ToastAlert(msg);
            }
        }

        /// <summary>
        /// Both friend service ids go to OnMyFriendsResult. This is the only path that delivers
        /// friend lists, because their direct responses are sent to HandleResponse with no
        /// callback.
        /// </summary>
        public void K(string json)
        {
            GameLog.Print("callback reverseCallbackFromCore :" + json);
            XC response = this.ParseResponse(json);
            if (response.serviceId == "getMyGameFriends")
            {
                this.OnMyFriendsResult(response);
            }
            else if (response.serviceId == "getMyFriends")
            {
                this.OnMyFriendsResult(response);
            }
        }




        /// <summary>
        /// Common entry for native replies. It resets isAuthError, saves countryCode when an init
        /// succeeds, sets isAuthError on status 21, and then calls onResponse for every status, so
        /// each typed handler must check status itself.
        /// </summary>
        private void HandleResponse(string json, Action<XC> onResponse = null)
        {
            GameLog.Print("callback!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!! :" + json);
            this.isAuthError = false;
            XC _responseModel = this.ParseResponse(json);

            if (_responseModel.status == 0)
            {

                GameLog.Print("Success!! serviceId:" + _responseModel.serviceId);
                GameLog.Print("responseModel.RstMsg :" + _responseModel.RstMsg.ToString());

                if (_responseModel.serviceId == "init")
                {
                    PlayerPrefsUtil.SetString("COUNTRYCODE", XB.Y(_responseModel.RstMsg.get_C("countryCode")), false, true);
                }
            }
            else if (_responseModel.status == 21)
            {
                isAuthError = true;
            }

            //콜백.
            if (onResponse != null)
            {
                onResponse(_responseModel);
            }
        }

        /// <summary>
        /// command is converted to a 16-bit value, so a command outside -32768 to 32767 makes
        /// Convert.ToInt16 throw. RstMsg is the value found under the empty key.
        /// </summary>
        private XC ParseResponse(String json)
        {
            TB jsonObject = new TB();
            jsonObject.jsonString = json;
            jsonObject.B();
            return new XC
            {
                status = Convert.ToInt32(jsonObject.frr("status")),
                command = Convert.ToInt16(jsonObject.frr("command")),
                transactionId = jsonObject.frr("transactionId"),
                serviceId = jsonObject.frr("serviceId"),
                RstMsg = jsonObject.B("")
            };
        }

        #endregion

        /// <summary>
        /// Starts login. Interactive mode sends "login" with no body, while withoutView sends
        /// "loginWithoutView" with isLine built from the saved login type. The reply only passes
        /// through HandleResponse; the outcome arrives later via C(string) or G(string).
        /// </summary>
        public void B(GameObject cover, Action onSuccess, Action onCancel, bool withoutView = false)
        {
            if (cover != null) { cover.SetActive(false); }// 현재 커버화면 비활성화 

            loginSuccessCallback = onSuccess;
            loginCancelCallback = onCancel;

            global::LGUnityBehavior lb = MainDataManager.instance.LGBehavior;
            WC requestModel = new WC();

            if (withoutView == true)
            {
                requestModel.serviceId = "loginWithoutView";
                requestModel.transactionId = random.Next(0, 100000000).ToString();
                StringBuilder sb = new StringBuilder();
                KB jsonWriter = new KB(sb);
                jsonWriter.Obj();
                jsonWriter.Key("isLine");
                // Reloads the type from prefs before building the body. A saved 0 yields isLine
                // true, while a saved 1 or a missing key (-1) yields false.
                mLoginType = PlayerPrefsUtil.GetInt("LINE_LOGIN_TYPE", -1, true);
                jsonWriter.Value(mLoginType == 0 && true);
                jsonWriter.ObjE();
                requestModel.request = sb.ToString();
            }
            else
            {
                requestModel.serviceId = "login";
                requestModel.transactionId = random.Next(0, 100000000).ToString();
            }
            lb.callNative(OnLoginResponse, requestModel);
        }

        /// <summary>
        /// Requests aggregated info for the first page of 20 entries. The same random number is
        /// used as both txid and transactionId, and the reply goes to D(XC) through
        /// OnAggregatedInfoResponse.
        /// </summary>
        public void C()
        {
            string randomNumber = random.Next(0, 100000000).ToString();
            var parameters = new Dictionary<string, object>();
            parameters.Add("txid", randomNumber);
            parameters.Add("start", 1);
            parameters.Add("display", 20);
            parameters.Add("factor", 1);
            parameters.Add("contentId", "@all");

            // A null or empty token is sent as an empty string, so the key is always present in
            // the request.
            if(mVerifyToken != null && !mVerifyToken.Equals(string.Empty))
            {
                parameters.Add("verifyToken", mVerifyToken);
            }
            else
            {
                parameters.Add("verifyToken", string.Empty);
            }
            
            parameters.Add("aggregateCommandOption", "verify,getProfile");


            global::LGUnityBehavior lb = MainDataManager.instance.LGBehavior;
            WC requestModel = new WC();
            requestModel.serviceId = "getAggregatedInfo";
            requestModel.transactionId = randomNumber;
            requestModel.request = this.ToJson(parameters);

            lb.callNative(OnAggregatedInfoResponse, requestModel);
        }

        /// <summary>
        /// Continues login after getAggregatedInfo. A failure shows the guide message box, for type
        /// 1 only after the stage manager's load completes. On success, non-type-1 users take
        /// profile, mid and displayName from the reply before setClientInfoToPush is sent.
        /// </summary>
        public void D(XC response)
        {
            if (response.status != 0)
            {
                if (this.mLoginType == 1) // LINE only
                {
                    if (global::MainDataManager.GetStageManager() != null)
                    {
                        //일단 UNIT정보 없이 날라가게 한다...
                        global::MainDataManager.GetStageManager().B(OnUnitListLoaded);
                    }
                    else
                    {
                        //캐쉬가 없는데 로그인창은 나와야 하니까 넘어간다...
                        global::MainDataManager.ShowLineGuideMessageBox();
                    }
                }
                else
                {
                    //캐쉬가 없는데 로그인창은 나와야 하니까 넘어간다...
                    global::MainDataManager.ShowLineGuideMessageBox();
                }
                return;
            }
            if (this.mLoginType != 1) // LINE only
            {
                this.mProfile = response.RstMsg.get_C("profile").ToString();
                this.mID = response.RstMsg.get_C("profile").get_C("mid").get_D();
                this.mDisplayName = response.RstMsg.get_C("profile").get_C("displayName").get_D();
            }
            this.SetClientInfoToPush();
        }

        /// <summary>
        /// Ignores the loaded list and only shows the guide box, so the failure path reaches the
        /// same dialog whichever branch D takes.
        /// </summary>
        private static void OnUnitListLoaded(List<WLB> list)
        {
            global::MainDataManager.ShowLineGuideMessageBox();
        }


        /// <summary>
        /// Sends the stored token to the verify endpoint. Login type 0 sends one label, and every
        /// other value, including -1, sends the guest label. Success goes to onVerified and failure
        /// to OnVerifyError.
        /// </summary>
        public void B(System.Action<VLB> onVerified)
        {
            QP payment_cashtype = new QP("user_resource/LINE_verify");
            payment_cashtype.C("access_token", this.mVerifyToken);
            var loginType = (this.mLoginType == 0) ? "LINE" : "GUEST";
            payment_cashtype.C("login_type", loginType);
            payment_cashtype.C<VLB>(onVerified, OnVerifyError);
        }

        /// <summary>
        /// The alert's confirm runs Q(), which tears down persistent objects and reloads the
        /// "Toast" level.
        /// </summary>
        private void OnVerifyError(string message)
        {
            global::MainViewController.AlertError(message, new global::MainViewController.confirmCallBack(() => { OnVerifyErrorConfirm(); }), 0);
        }

        /// <summary>
        /// page is 1-based. For example, page 3 with pageSize 20 gives start 1 + 2 × 20 = 41, and
        /// page 1 gives start 1. The list itself arrives through K(string), not through this call's
        /// reply.
        /// </summary>
        public void D(int page, int pageSize)
        {
            string transactionId = random.Next(0, 100000000).ToString();
            var parameters = new Dictionary<string, object>();
            parameters.Add("display", pageSize);
            parameters.Add("start", 1 + (page - 1) * pageSize);
            global::LGUnityBehavior lb = MainDataManager.instance.LGBehavior;
            WC requestModel = new WC();
            requestModel.serviceId = "getMyFriends";
            requestModel.transactionId = transactionId;
            requestModel.request = this.ToJson(parameters);
            lb.callNative(OnMyFriendsResponse, requestModel);
        }

        /// <summary>
        /// The explicit cast throws if userList is not an AC. total is read with get_J and passed
        /// with the list string to the friend manager.
        /// </summary>
        private void OnMyFriendsResult(XC response)
        {
            if (response.status != 0)
            {
                global::MainViewController.ToastAlert(MR.B("정보를 불러오는 중 에러가 발생했습니다."));
                return;
            }

            var usersResponse = (AC)response.RstMsg.get_C("userList");
            XB total = response.RstMsg.get_C("total");

            MainDataManager.GetFriendManager().B(usersResponse.ToString(), total.get_J());
        }

        /// <summary>
        /// Uses the same paging as D(int, int): page 2 with pageSize 10 gives start 11. Results
        /// also arrive through K(string).
        /// </summary>
        public void E(int page, int pageSize)
        {
            string transactionId = random.Next(0, 100000000).ToString();
            var parameters = new Dictionary<string, object>();
            parameters.Add("display", pageSize);
            parameters.Add("start", 1 + (page - 1) * pageSize);
            global::LGUnityBehavior lb = MainDataManager.instance.LGBehavior;
            WC requestModel = new WC();
            requestModel.serviceId = "getMyGameFriends";
            requestModel.transactionId = transactionId;
            requestModel.request = this.ToJson(parameters);
            lb.callNative(OnMyGameFriendsResponse, requestModel);
        }

        /// <summary>
        /// Re-reads four define values on every send. An empty value keeps whatever the field
        /// already holds, so an earlier override survives. The language list is split on commas
        /// without trimming, so "ja, en" stores " en", which never matches.
        /// </summary>
        private void LoadMessageSettings()
        {
            string msgLang = global::MainDataManager.GetDefineManager().gik("LINE_MSG_AVAIL_LANG");
            if (!string.IsNullOrEmpty(msgLang))
            {
                string[] langArray = msgLang.Split(',');
                if (langArray.Length > 0)
                {
                    availableMessageLanguages = new List<string>(langArray);
                }
            }

            string defaultLang = global::MainDataManager.GetDefineManager().gik("LINE_MSG_DEFAULT_LANG");
            if (!string.IsNullOrEmpty(defaultLang))
            {
                defaultMessageLanguage = defaultLang;
            }

            string inviteMsgTemplateId = global::MainDataManager.GetDefineManager().gik("LINE_MSG_TEMPLATE_INVITE");

            if (!string.IsNullOrEmpty(inviteMsgTemplateId))
            {
                inviteTemplateId = inviteMsgTemplateId;
            }

            string giftMsgTemplateId = global::MainDataManager.GetDefineManager().gik("LINE_MSG_TEMPLATE_GIFT");
            if (!string.IsNullOrEmpty(giftMsgTemplateId))
            {
                giftTemplateId = giftMsgTemplateId;
            }
        }
        /// <summary>
        /// Sends the invite template. With the languages ja and en and a current value of "ko", the
        /// language falls back to the default "en", producing "TRP_template_invite_en". The message
        /// text is mDisplayName, which is null after logout.
        /// </summary>
        public void B(List<string> userIds)
        {
            this.LoadMessageSettings();

            var currentLang = MR.B();
            if (!availableMessageLanguages.Contains(currentLang))
            {
                currentLang = defaultMessageLanguage;
            }

            var templateId = inviteTemplateId.Replace("{lang}", currentLang);
            var msg = this.mDisplayName;
            SendLineMessage(userIds, templateId, msg);
        }

        /// <summary>
        /// The gift counterpart of the invite method, with the same language fallback but filling
        /// the gift template.
        /// </summary>
        public void C(List<string> userIds)
        {
            this.LoadMessageSettings();
            var currentLang = MR.B();
            if (!availableMessageLanguages.Contains(currentLang))
            {
                currentLang = defaultMessageLanguage;
            }
            var templateId = giftTemplateId.Replace("{lang}", currentLang);
            var msg = this.mDisplayName;
            SendLineMessage(userIds, templateId, msg);
        }

        /// <summary>
        /// userIds and each sub-message are serialized to JSON first and then embedded as string
        /// values, so the request carries nested JSON strings rather than arrays or objects. An
        /// empty id list produces an empty array string.
        /// </summary>
        private void SendLineMessage(List<string> userIds, string templateId, string text)
        {
            string txId = this.random.Next(0, 100000000).ToString();
            var parameters = new Dictionary<string, object>();
            var usersRequest = new AC();
            foreach (var lineid in userIds)
            {
                usersRequest.B(XB.X(lineid));
            }

            parameters.Add("userIds", usersRequest.ToString());
            parameters.Add("templateId", templateId);

            var msgParams = new Dictionary<string, object>();
            msgParams.Add("text", text);

            var subParams = new Dictionary<string, object>();
            subParams.Add("subtext", "subTTest");
            var altParams = new Dictionary<string, object>();
            altParams.Add("alttext", "altTTest");

            var linkParams = new Dictionary<string, object>();
            linkParams.Add("lt_p", "NOW!");

            parameters.Add("msg", this.ToJson(msgParams));
            parameters.Add("subMsg", this.ToJson(subParams));
            parameters.Add("altMsg", this.ToJson(altParams));
            parameters.Add("linkMsg", this.ToJson(linkParams));


            global::LGUnityBehavior lb = MainDataManager.instance.LGBehavior;
            WC requestModel = new WC();
            requestModel.serviceId = "sendMessage";
            requestModel.transactionId = txId;
            requestModel.request = this.ToJson(parameters);

            lb.callNative(OnSendMessageResponse, requestModel);
        }
        private void OnSendMessageResponse(string json)
        {
            this.HandleResponse(json, null);
        }

        /// <summary>
        /// Marks purchase mode by setting purchaseProductId, then requests info for this single id
        /// with no price-list callback.
        /// </summary>
        private void RequestProductInfo(string productId)
        {
            this.purchaseProductId = productId;
            ArrayList arrayList = new ArrayList();
            var index = arrayList.Add(productId); //추가된 index가 return 됨 
            this.B(arrayList);
        }

        /// <summary>
        /// Sends getProductsInfo. OnProductsInfoResult chooses purchase or price-list mode from
        /// purchaseProductId, not from which call issued the request.
        /// </summary>
        public void B(ArrayList productIds, Action<Dictionary<string, string>> onProductsInfo = null)
        {
            this.requestedProductIds = productIds;
            this.productsInfoCallback = onProductsInfo;

            TC parameters = new TC();
            parameters.productIds = productIds;

            global::LGUnityBehavior lb = MainDataManager.instance.LGBehavior;
            WC requestModel = new WC();
            requestModel.serviceId = "getProductsInfo";
            requestModel.transactionId = random.Next(0, 100000000).ToString();
            requestModel.request = parameters.getJsonString();
            lb.callNative(OnProductsInfoResponse, requestModel);
        }

        private void OnProductsInfoResult(XC response)
        {
            // A failed lookup clears the purchase id, ends loading, toasts an error and releases
            // the finish callback. The payment order is never placed.
            if (response.status != 0)
            {
                this.purchaseProductId = null;
                MainViewController.forceLoadingEnd();
                MainViewController.ToastAlert(MR.B("정보를 불러오는 중 에러가 발생했습니다."));
                if (purchaseFinishedCallback != null)
                {
                    purchaseFinishedCallback();
                    purchaseFinishedCallback = null;
                }
                return;
            }

            var productsResponse = (AC)response.RstMsg;
            // Purchase mode takes currency and price from the first entry whose productId matches,
            // clears the id, and places the payment order. Price-list mode builds a productId to
            // displayPrice map, where a duplicate productId makes Dictionary.Add throw.
            if (!string.IsNullOrEmpty(purchaseProductId))
            {
                this.purchaseCurrency = string.Empty;
                this.purchasePrice = string.Empty;
                for (int i = 0; i < productsResponse.get_E(); i++)
                {
                    XB product = productsResponse.get_C(i);
                    if (product.get_C("productId").get_D() == this.purchaseProductId)
                    {
                        this.purchaseCurrency = product.get_C("currency").get_D();
                        this.purchasePrice = product.get_C("price").get_D();
                        break;
                    }
                }
                this.purchaseProductId = null;
                RequestPaymentOrder(OnPaymentOrderResult);
            }
            else
            {
                Dictionary<string, string> prices = new Dictionary<string, string>();
                for (int i = 0; i < productsResponse.get_E(); i++)
                {
                    XB product = productsResponse.get_C(i);
                    prices.Add(product.get_C("productId").get_D(), product.get_C("displayPrice").get_D());
                }
                if (this.productsInfoCallback != null)
                {
                    this.productsInfoCallback(prices);
                }

                global::MainViewController.forceLoadingEnd();

                if (purchaseFinishedCallback != null)
                {
                    purchaseFinishedCallback();
                    purchaseFinishedCallback = null;
                }
            }
        }

        /// <summary>
        /// Starts a purchase with no finish callback. It also clears any callback left over from an
        /// earlier purchase, so that callback will not run.
        /// </summary>
        public void B(MMB product)
        {
            MainViewController.forceLoadingStart();

            this.purchaseFinishedCallback = null;
            purchaseProduct = product;
            this.RequestProductInfo(purchaseProduct.PRODUCT_ID); //내부적으로 카드 정보 가지고 요청하고 결과를 받음
        }

        /// <summary>
        /// Same as B(MMB) but registers onFinished, which runs exactly once on whichever terminal
        /// path the purchase reaches.
        /// </summary>
        public void B(MMB product, Action onFinished)
        {
            MainViewController.forceLoadingStart();

            purchaseProduct = product;
            this.purchaseFinishedCallback = onFinished;
            this.RequestProductInfo(purchaseProduct.PRODUCT_ID); //내부적으로 카드 정보 가지고 요청하고 결과를 받음
        }



        /// <summary>
        /// Returns the country code saved from a successful init reply, or "JP" when none has been
        /// stored.
        /// </summary>
        public string gfz()
        {
            return PlayerPrefsUtil.GetString("COUNTRYCODE", "JP", false, true);
        }

        private string purchaseCurrency
        {
            get { return purchaseCurrencyValue; }
            set { purchaseCurrencyValue = value; }
        }
        private string purchasePrice
        {
            get { return purchasePriceValue; }
            set { purchasePriceValue = value; }
        }

        private string GetCpId()
        {
            return "TROOPER_GG";
        }

        private string GetAppStoreCode()
        {
            return "GOOGLE";
        }

        /// <summary>
        /// Places the server order with the product seq, country code, chosen currency and price,
        /// and store code. Its result goes to onOrdered, and null is passed as the second argument.
        /// </summary>
        private void RequestPaymentOrder(Action<VLB> onOrdered)
        {
            QP resource_cashPayOrder = new QP("store/payment_order");
            resource_cashPayOrder.B("product_seq", purchaseProduct.CASH_PRODUCT_SEQ);
            resource_cashPayOrder.C("location", gfz()); //COUNTRYCODE 서버에 따로 요청으로 설정함.
            resource_cashPayOrder.C("currency", purchaseCurrency);
            resource_cashPayOrder.C("price", purchasePrice);
            resource_cashPayOrder.C("app_store_code", GetAppStoreCode());
            resource_cashPayOrder.C<VLB>(onOrdered, null);
        }

        /// <summary>
        /// A failed order toasts RESULT_CODE and releases loading and the finish callback. A
        /// successful order is kept for H() and followed by a token verify.
        /// </summary>
        private void OnPaymentOrderResult(VLB result)
        {
            if (!result.RESULT)
            {
                MainViewController.forceLoadingEnd();

                MainViewController.ToastAlert(result.RESULT_CODE);

                if (purchaseFinishedCallback != null)
                {
                    purchaseFinishedCallback();
                    purchaseFinishedCallback = null;
                }
                return;
            }

            //결제 확인하라.
            this.paymentOrderResult = result;
            this.B(OnVerifyResult);
        }

        /// <summary>
        /// A failed verify ends loading. The first listed code hands the guide box to the manager
        /// from GetFirebaseManager, and its "_1" variant deletes USERSEQ before showing the guide
        /// box. Other codes only end loading and finish.
        /// </summary>
        private void OnVerifyResult(VLB result)
        {
            if (!result.RESULT)
            {
                MainViewController.forceLoadingEnd();

                if (result.RESULT_CODE == "E_LINE_VERIFY_003")
                {
                    global::MainDataManager.GetFirebaseManager().C(global::MainDataManager.ShowLineGuideMessageBox);
                }
                else if (result.RESULT_CODE == "E_LINE_VERIFY_003_1")
                {
                    PlayerPrefsUtil.DeleteKey("USERSEQ", true);
                    MainDataManager.ShowLineGuideMessageBox();
                }

                if (purchaseFinishedCallback != null)
                {
                    purchaseFinishedCallback();
                    purchaseFinishedCallback = null;
                }
                return;
            }
            this.H();
        }

        /// <summary>
        /// Sends doInAppPurchase with the order's reservation id and status, product, price,
        /// currency and country code. The txid uses an "inAppBill" prefix; the reply only passes
        /// through HandleResponse, and the result arrives in J(string).
        /// </summary>
        public void H()
        {
            String reservationOrderId = paymentOrderResult.STRING_VALUE; //예약 요청 아이디
            int reservationStatus = paymentOrderResult.INT_VALUE; //예약결과 = 1 , 반려 = 0
            GameLog.Print("reservationOrderId : " + reservationOrderId + " ::: reservationStatus : " + reservationStatus);
            string transactionId = "inAppBill" + random.Next(0, 100000000).ToString();
            var parameters = new Dictionary<string, object>();
            parameters.Add("txid", transactionId);
            parameters.Add("reservationOrderId", reservationOrderId);
            parameters.Add("reservationStatus", reservationStatus);
            parameters.Add("productId", purchaseProduct.PRODUCT_ID);
            parameters.Add("price", purchasePrice);
            parameters.Add("cpId", this.GetCpId());
            parameters.Add("location", gfz()); //COUNTRYCODE 서버에 따로 요청으로 설정함.
            parameters.Add("currency", purchaseCurrency);

            global::LGUnityBehavior lb = MainDataManager.instance.LGBehavior;
            WC requestModel = new WC();
            requestModel.serviceId = "doInAppPurchase";
            requestModel.transactionId = transactionId;
            requestModel.request = this.ToJson(parameters);
            GameLog.Print("sDataModel.request : " + requestModel.request);

            lb.callNative(OnInAppPurchaseResponse, requestModel);
        }

        /// <summary>
        /// Logs out unless the latest response was an auth error. It clears the token, profile and
        /// display name, deletes USERSEQ and FIRST_LOGIN, and sends deleteAuthInfo. mID is not
        /// cleared here.
        /// </summary>
        public void C(Action onLoggedOut)
        {
            if (this.isAuthError)
            {
                return;
            }

            mVerifyToken = null;
            mProfile = null;
            mDisplayName = null;
            PlayerPrefsUtil.DeleteKey("USERSEQ", true);
            PlayerPrefsUtil.DeleteKey("FIRST_LOGIN", true);
            if (MainDataManager.GetEquipCharManager() != null)
            {
                MainDataManager.GetEquipCharManager().P();
            }
            this.logoutCallback = onLoggedOut;

            // isLine is written from the current login type before it is reset to -1 and saved, so
            // the native side learns which kind of account is being removed.
            StringBuilder sb = new StringBuilder();
            KB jsonWriter = new KB(sb);
            jsonWriter.Obj();
            jsonWriter.Key("isLine");
            jsonWriter.Value(mLoginType == 0 && true);
            jsonWriter.ObjE();

            mLoginType = -1;
            PlayerPrefsUtil.SetInt("LINE_LOGIN_TYPE", mLoginType, true);

            global::LGUnityBehavior lb = MainDataManager.instance.LGBehavior;
            WC requestModel = new WC();
            requestModel.serviceId = "deleteAuthInfo";
            requestModel.transactionId = random.Next(0, 100000000).ToString();
            requestModel.request = sb.ToString();
            lb.callNative(OnDeleteAuthInfoResponse, requestModel);
        }

        /// <summary>
        /// A failed deletion shows an alert whose confirm quits the app. The logout callback runs
        /// only on success.
        /// </summary>
        private void OnDeleteAuthInfoResult(XC response)
        {
            if (response.status != 0)
            {
                global::MainViewController.AlertError(MR.B("정보를 불러오는 중 에러가 발생했습니다."), new global::MainViewController.confirmCallBack(() => { OnDeleteAuthErrorConfirm(); }));
                return;
            }
            if (this.logoutCallback != null)
            {
                this.logoutCallback();
            }
        }

        private void SetClientInfoToPush()
        {
            string txId = random.Next(0, 100000000).ToString();
            global::LGUnityBehavior lb = MainDataManager.instance.LGBehavior;
            WC requestModel = new WC();
            requestModel.serviceId = "setClientInfoToPush";
            requestModel.transactionId = txId;
            lb.callNative(OnClientInfoToPushResponse, requestModel);
        }

        /// <summary>
        /// The command of this reply chooses the ending. Command 101 tears down and reloads through
        /// Q(), and anything else runs loginSuccessCallback. C(string) also calls this directly
        /// with the lead-login response.
        /// </summary>
        private void OnSetClientInfoToPushResult(XC response)
        {
            if (response.command == 101)
            {
                this.Q();
            }
            else
            {
                if (this.loginSuccessCallback != null)
                {
                    this.loginSuccessCallback();
                }
            }
        }

        /// <summary>
        /// Opens the notice board with empty termId and title. It does nothing when chm is false.
        /// </summary>
        public void J()
        {
            if (!chm)
            {
                return;
            }

            string transactionId = random.Next(0, 100000000).ToString();
            var parameters = new Dictionary<string, object>();
            parameters.Add("category", "notice");
            parameters.Add("termId", string.Empty);
            parameters.Add("title", string.Empty);
            global::LGUnityBehavior lb = MainDataManager.instance.LGBehavior;
            WC requestModel = new WC();
            requestModel.serviceId = "showBoard";
            requestModel.transactionId = transactionId;
            requestModel.request = this.ToJson(parameters);

            lb.callNative(OnNoticeBoardResponse, requestModel);
        }

        public void K()
        {
            if (!chm)
            {
                return;
            }

            string transactionId = random.Next(0, 100000000).ToString();
            var parameters = new Dictionary<string, object>();
            parameters.Add("category", "help");
            parameters.Add("termId", string.Empty);
            parameters.Add("title", string.Empty);

            global::LGUnityBehavior lb = MainDataManager.instance.LGBehavior;
            WC requestModel = new WC();
            requestModel.serviceId = "showBoard";
            requestModel.transactionId = transactionId;
            requestModel.request = this.ToJson(parameters);

            lb.callNative(OnHelpBoardResponse, requestModel);
        }

        /// <summary>
        /// Opens a notice board entry for the given termId, which is passed through unchanged.
        /// </summary>
        public void N(string termId)
        {
            if (!chm)
            {
                return;
            }

            string transactionId = random.Next(0, 100000000).ToString();
            var parameters = new Dictionary<string, object>();
            parameters.Add("category", "notice");
            parameters.Add("termId", termId);
            parameters.Add("title", string.Empty);

            global::LGUnityBehavior lb = MainDataManager.instance.LGBehavior;
            WC requestModel = new WC();
            requestModel.serviceId = "showBoardWithTermId";
            requestModel.transactionId = transactionId;
            requestModel.request = this.ToJson(parameters);

            lb.callNative(OnNoticeTermResponse, requestModel);
        }

        /// <summary>
        /// Requests the notice with requestToServer true. E(string) calls this after a pause and
        /// resume.
        /// </summary>
        public void M()
        {
            if (!chm)
            {
                return;
            }

            StringBuilder sb = new StringBuilder();
            KB jsonWriter = new KB(sb);
            jsonWriter.Obj();
            jsonWriter.Key("requestToServer");
            jsonWriter.Value(true);
            jsonWriter.ObjE();
            string transactionId = random.Next(0, 100000000).ToString();

            global::LGUnityBehavior lb = MainDataManager.instance.LGBehavior;
            WC requestModel = new WC();
            requestModel.serviceId = "showNotice";
            requestModel.transactionId = transactionId;
            requestModel.request = sb.ToString();

            lb.callNative(OnShowNoticeResponse, requestModel);
        }

        /// <summary>
        /// Sends the value of MR.C() as languageCode to the native layer.
        /// </summary>
        public void N()
        {
            if (!chm)
            {
                return;
            }

            StringBuilder sb = new StringBuilder();
            KB jsonWriter = new KB(sb);
            jsonWriter.Obj();
            jsonWriter.Key("languageCode");
            jsonWriter.Value(MR.C());
            jsonWriter.ObjE();

            global::LGUnityBehavior lb = MainDataManager.instance.LGBehavior;
            WC requestModel = new WC();
            requestModel.serviceId = "setLANLanguageCode";
            requestModel.transactionId = random.Next(0, 100000000).ToString();
            requestModel.request = sb.ToString();
            lb.callNative(OnLanguageCodeResponse, requestModel);
        }

        /// <summary>
        /// The title is chosen from the key as passed in, and only afterwards is the key replaced
        /// by its define value. Swapping these two steps would leave every title empty. Keys
        /// outside the four listed ones get an empty title.
        /// </summary>
        public void O(string termKey)
        {
            if (!chm)
            {
                return;
            }


            string transactionId = random.Next(0, 100000000).ToString();

            var name = string.Empty;
            if (termKey == "TERM_EBIZ_RULES")
                { name = "特定商取引法の表記"; }
            else if ((termKey == "TERM_SIKIN"))
                { name = "資金決済法に基づく表示"; }
            else if ((termKey == "TERM_SALES"))
                { name = "ランダム型販売アイテムに関する運営ポリシー"; }
            else if ((termKey == "HELP_GACHA_DESC"))
                { name = "ガチャ情報を見る"; }

            termKey = global::MainDataManager.GetDefineManager().gik(termKey);
            var parameters = new Dictionary<string, object>();
            parameters.Add("category", "terms");
            parameters.Add("termId", termKey);
            parameters.Add("title", name);

            global::LGUnityBehavior lb = MainDataManager.instance.LGBehavior;
            WC requestModel = new WC();
            requestModel.serviceId = "showBoardWithTermId";
            requestModel.transactionId = transactionId;
            requestModel.request = this.ToJson(parameters);

            lb.callNative(OnTermsBoardResponse, requestModel);
        }

        /// <summary>
        /// "_AOS" is appended before the define lookup, so "HELP_GACHA_DESC" is looked up as
        /// "HELP_GACHA_DESC_AOS". Only that key gets a title.
        /// </summary>
        public void P(string helpKey)
        {
            if (!chm)
            {
                return;
            }

            string transactionId = random.Next(0, 100000000).ToString();

            var name = string.Empty;
            if ((helpKey == "HELP_GACHA_DESC"))
            { name = "ガチャ情報を見る"; }

            helpKey = helpKey + "_AOS";
            helpKey = global::MainDataManager.GetDefineManager().gik(helpKey);
            var parameters = new Dictionary<string, object>();
            parameters.Add("category", "help");
            parameters.Add("termId", helpKey);
            parameters.Add("title", name);

            global::LGUnityBehavior lb = MainDataManager.instance.LGBehavior;
            WC requestModel = new WC();
            requestModel.serviceId = "showBoardWithTermId";
            requestModel.transactionId = transactionId;
            requestModel.request = this.ToJson(parameters);

            lb.callNative(OnHelpTermResponse, requestModel);
        }

        /// <summary>
        /// Allowed only when chm is true and the login type is 1; otherwise it returns without
        /// storing the callback. With skipConfirm the request is sent at once, and without it a
        /// confirm dialog must be accepted first. The result comes back via C(string) or G(string)
        /// with command 101.
        /// </summary>
        public void B(Action onLeadLineLogin = null, bool skipConfirm = false)
        {
            if (!chm)
            {
                return;
            }

            if (mLoginType != 1)
            {
                return;
            }

            leadLineLoginCallback = onLeadLineLogin;

            if (skipConfirm)
            {
                this.RequestLeadLineLogin();
            }
            else
            {
                GameObject.Find("00_Common").GetComponent<global::MainViewController>().confirm(MR.B("LINE 계정으로 전환시 지금까지 Guest 계정으로 플레이한 데이터는 삭제됩니다. 계속 하시겠습니까?"), new MainViewController.confirmCallBack(() => { OnLeadLineLoginConfirm(); }));
            }
        }

        private void RequestLeadLineLogin()
        {
            global::LGUnityBehavior lb = MainDataManager.instance.LGBehavior;
            WC requestModel = new WC();
            requestModel.serviceId = "leadLineLogin";
            requestModel.transactionId = random.Next(0, 100000000).ToString();
            lb.callNative(OnLeadLineLoginResponse, requestModel);
        }

        /// <summary>
        /// Called from the exit event, the init-error confirm and the logout-error confirm.
        /// </summary>
        public void P()
        {
            Application.Quit(); //운영상 문제가 발생 하였을 때 오류를 막기위해 강제로 GAME을 쫑냄
        }

        /// <summary>
        /// Sends "DestoryThis" to every DontDestroyObject, destroys the tutorial manager if
        /// present, and then loads the "Toast" level.
        /// </summary>
        public void Q()
        {
            DontDestroyObject[] dona = GameObject.FindObjectsOfType<DontDestroyObject>();
            foreach (DontDestroyObject item in dona)
            {
                item.SendMessage("DestoryThis");
            }

            GameObject tm = GameObject.Find("TutorialManager");
            if (tm != null)
            {
                tm.GetComponent<TutorialManager>().doDestroy();
            }

            MainDataManager.LoadLevel("Toast");
        }



        /// <summary>
        /// Writes each pair in the dictionary's enumeration order. Values that are already JSON
        /// strings are written as strings, which is what produces the nested payloads in
        /// SendLineMessage.
        /// </summary>
        private string ToJson(Dictionary<string, object> values)
        {
            StringBuilder stringBuilder = new StringBuilder();
            KB jsonWriter = new KB(stringBuilder);
            jsonWriter.Obj();
            foreach (KeyValuePair<string, object> current in values)
            {
                jsonWriter.Key(current.Key);
                jsonWriter.Value(current.Value);
            }
            jsonWriter.ObjE();
            return stringBuilder.ToString();
        }


        /// <summary>
        /// The handlers from here on are the callNative and listener entry points. Native replies
        /// go through HandleResponse so that status 21 and the init country code are recorded
        /// before any typed handler runs.
        /// </summary>
        private void OnInitResponse(string json)
        {
            this.HandleResponse(json, this.OnInitResult);
        }
        /// <summary>
        /// Listener events are forwarded straight to the public handlers, without HandleResponse,
        /// so they never update isAuthError.
        /// </summary>
        private void OnGameStart(string json)
        {
            this.C(json);
        }
        private void OnGamePause(string json)
        {
            this.D(json);
        }
        private void OnGameResume(string json)
        {
            this.E(json);
        }
        private void OnGameRestart(string json)
        {
            this.G(json);
        }
        private void OnGameExit(string json)
        {
            this.H(json);
        }
        private void OnNoticeResult(string json)
        {
            this.I(json);
        }
        private void OnInAppBillingResult(string json)
        {
            this.J(json);
        }
        private void OnReverseCallback(string json)
        {
            this.K(json);
        }
        private void OnAddListenerResponse(string json)
        {
            this.HandleResponse(json, this.OnAddListenerResult);
        }
        /// <summary>
        /// Confirming an init-level restart error quits the app.
        /// </summary>
        private void OnReinitConfirm()
        {
            this.P();
        }
        /// <summary>
        /// Confirming a failed-login alert runs the cancel callback, just as a status 10 or 11
        /// login failure does directly.
        /// </summary>
        private void OnReloginConfirm()
        {
            if (this.loginCancelCallback != null)
            {
                this.loginCancelCallback();
            }
        }
        /// <summary>
        /// Login replies have no typed handler, because the outcome arrives through the game-start
        /// or restart listener.
        /// </summary>
        private void OnLoginResponse(string json)
        {
            this.HandleResponse(json, null);
        }

        /// <summary>
        /// D(XC) continues the login chain from the aggregated-info reply.
        /// </summary>
        private void OnAggregatedInfoResponse(string json)
        {
            this.HandleResponse(json, this.D);
        }
        private void OnMyFriendsResponse(string json)
        {
            this.HandleResponse(json, null);
        }
        private void OnMyGameFriendsResponse(string json)
        {
            this.HandleResponse(json, null);
        }

        /// <summary>
        /// OnProductsInfoResult continues either the purchase or the price-list flow.
        /// </summary>
        private void OnProductsInfoResponse(string json)
        {
            this.HandleResponse(json, this.OnProductsInfoResult);
        }
        /// <summary>
        /// The purchase result is handled by J(string) from the billing listener, not from this
        /// reply.
        /// </summary>
        private void OnInAppPurchaseResponse(string json)
        {
            this.HandleResponse(json, null);
        }
        /// <summary>
        /// OnDeleteAuthInfoResult finishes logout or quits on error.
        /// </summary>
        private void OnDeleteAuthInfoResponse(string json)
        {
            this.HandleResponse(json, this.OnDeleteAuthInfoResult);
        }
        /// <summary>
        /// Confirming a failed logout quits the app.
        /// </summary>
        private void OnDeleteAuthErrorConfirm()
        {
            this.P();
        }
        /// <summary>
        /// This reply's command decides between Q() and the login success callback.
        /// </summary>
        private void OnClientInfoToPushResponse(string json)
        {
            this.HandleResponse(json, this.OnSetClientInfoToPushResult);
        }
        private void OnNoticeBoardResponse(string json)
        {
            this.HandleResponse(json, null);
        }
        private void OnHelpBoardResponse(string json)
        {
            this.HandleResponse(json, null);
        }
        private void OnNoticeTermResponse(string json)
        {
            this.HandleResponse(json, null);
        }
        private void OnShowNoticeResponse(string json)
        {
            this.HandleResponse(json, null);
        }
        private void OnLanguageCodeResponse(string json)
        {
            this.HandleResponse(json, null);
        }
        private void OnTermsBoardResponse(string json)
        {
            this.HandleResponse(json, null);
        }
        private void OnHelpTermResponse(string json)
        {
            this.HandleResponse(json, null);
        }
        /// <summary>
        /// Accepting the lead-login confirm dialog sends the request.
        /// </summary>
        private void OnLeadLineLoginConfirm()
        {
            this.RequestLeadLineLogin();
        }
        /// <summary>
        /// The lead-login outcome arrives through the listeners with command 101, not from this
        /// reply.
        /// </summary>
        private void OnLeadLineLoginResponse(string json)
        {
            this.HandleResponse(json, null);
        }
        /// <summary>
        /// Confirming a verify error restarts through Q().
        /// </summary>
        private void OnVerifyErrorConfirm()
        {
            this.Q();
        }
    }
}
