/*
 * Starts the Facebook SDK on load and draws a simple immediate-mode GUI with Login, Logout, the
 * user's id and name, the last login reply and the paging buttons. The Facebook overlay pauses
 * time while it hides Unity. After a successful login, two Graph API calls run: one sets the
 * displayed name and one returns the first page of friends. SaveFriendsData turns each friend page
 * into mFriendList entries and records the next and previous page URLs and flags that OnGUI reads.
 * Clicking Next or Previous downloads the stored URL in a coroutine and passes the reply back
 * through SaveFriendsData. Other coroutines download picture textures into mFriendPicDic or image.
 */
using UnityEngine;
using System.Collections;
using Facebook.MiniJSON;
using System.Collections.Generic;

/// <summary>
/// 拿Facebook好友列表、頭像
/// </summary>
public class TestFB : MonoBehaviour {
	private string meQueryString = "me/friends";
	private Texture image;
	private Texture friendimage;
	
	/// <summary>
	/// Holds one entry per friend with the string keys "id" and "name", plus "image_url" when
	/// FriendCallBack fills it; SaveFriendsData adds to it and nothing here clears it.
	/// </summary>
	private List <Dictionary<string, string>> mFriendList = new List<Dictionary<string, string>>();
	/// <summary>
	/// Stores downloaded picture textures by their URL, so friends who share a URL share one entry.
	/// </summary>
	private Dictionary <string, Texture2D> mFriendPicDic = new Dictionary <string, Texture2D>();
	
	private int mNowIndex;
	private string mNextUrl = string.Empty;
	private string mPreviousUrl = string.Empty;
	
	/// <summary>
	/// Holds picture URLs in the same order as mFriendList and is rebuilt by FriendCallBack after
	/// each data page.
	/// </summary>
	private string[] mFriendPicKeyAy;
	
	/// <summary>
	/// These are set from the page's paging block in SaveFriendsData, and OnGUI shows the Next and
	/// Previous buttons only while they are true.
	/// </summary>
	private bool mIsHaveNext;
	private bool mIsHavePrevious;

	void Start() {
        FB.Init(InitComplete, OnHideUnity);
	}
		
	void OnHideUnity(bool isGameShown)
    {
        Debug.Log("isGameShown:" + isGameShown);
        if (!isGameShown) {
            // pause the game - we will need to hide
            Time.timeScale = 0;
        } else {
            // start the game back up - we're getting focus again
            Time.timeScale = 1;
        }
    }
	
	void InitComplete()
	{
		// Turning the component on after init lets OnGUI run, because Unity does not call OnGUI on
		// a disabled behaviour.
		this.enabled =true;		
	}

    string msg = "No Message";
    string fbname = "No Name";
	void OnGUI(){	
		
		if (GUI.Button(new Rect(10, 10, 100, 50), "Login")) { 
            // Asks for the profile and friend-list permissions, and the Login method below runs
            // with the result.
            FB.Login("public_profile,user_friends", Login);
		}		
		
        // Log out of Facebook
        if (GUI.Button(new Rect(130, 10, 100, 50), "Logout")) { 
            FB.Logout();
        }
		
		GUI.Label(new Rect(10, 100, 200, 50), "My ID : " +FB.UserId);
        GUI.Label(new Rect(10, 130, 200, 50), "My Name : " + fbname);
        
        GUI.Label(new Rect(10, 160, 400, 400), msg);
        
        
        
		if (image != null) {
			
			GUI.DrawTexture(new Rect(10 ,280, 200, 200), image);
		}
        
        if (mIsHaveNext) {
            //Next
    		if (GUI.Button(new Rect(10, 500, 100, 50), "Next")) {
    			// Next and Previous share one coroutine and differ only in the stored URL, so
    			// every page is handled by SaveFriendsData like the first one.
    			StartCoroutine(GetNextPageFriend(mNextUrl));
    		}
        }
        
        if (mIsHavePrevious) {
            //Previous
    		if (GUI.Button(new Rect(130, 500, 100, 50), "Previous")) {
    			StartCoroutine(GetNextPageFriend(mPreviousUrl));
    		}
        }
        
        
	}
	private void Login(FBResult result){
		// Shows the raw reply text under the name label, even when the login failed.
		msg = result.Text;
		// A failed or cancelled login sends no requests.
		if (result.Error != null || !FB.IsLoggedIn) return;
		
        FB.API ("me?fields=name", Facebook.HttpMethod.GET, UserCallBack);
        
        // Only the first page comes from this call; later pages are fetched from the paging URLs
        // in the reply.
        FB.API ("/me/friends", Facebook.HttpMethod.GET, FriendsCallBack);
	
	}
	
	
	//下面是單純拜訪 url 拿資料
	public IEnumerator GETRequestToFacebook() {
		string path = "https://graph.facebook.com/v2.2/me/friends?access_token=" + FB.AccessToken;
		
		// Logs only the part before '?', which keeps the access token out of the log.
		Debug.Log("path:" + path.Split('?')[0]);
		WWW www = new WWW(path);
		yield return www;
		if(string.IsNullOrEmpty(www.text)) {
			Debug.Log ("Text is null.");
		}else{
			
			Debug.Log ("Text:" + www.text);
		}
	}
    
	private void FriendsCallBack(FBResult result){
        if (result.Error != null) return;
        SaveFriendsData(result.Text);
	}
    
    void SaveFriendsData(string response)
    {
        Debug.Log("FriendsCallBack:" + response);
        
        Dictionary<string, object> responseDict = Json.Deserialize(response) as Dictionary<string, object>;
        object dataObj;
        List <object> listData = new List<object>();
                    
        // Each page's "data" entries are appended, so mFriendList keeps every friend of the pages
        // seen; a friend already held (a page loaded again by Previous) is not added twice.
        if (responseDict.TryGetValue ("data", out dataObj)) {
            listData = (List<object>)dataObj;
            
            for (int i = 0; i < listData.Count; i++) {
                Dictionary<string, object> listDict = (Dictionary<string, object>)listData[i];
                Dictionary<string, string> eachFriendDict = new Dictionary<string, string>();
                
                //取得朋友ID 跟 name
                eachFriendDict["id"] = (string)listDict["id"];
                eachFriendDict["name"] = (string)listDict["name"];
                // Friends are matched by id string, and the whole list is scanned for each
                // incoming friend.
                if (mFriendList.Exists(f => f["id"] == eachFriendDict["id"])) continue;
            
                mFriendList.Add(eachFriendDict);
                Debug.Log("ID:" + eachFriendDict["id"] +", Name:" + eachFriendDict["name"]);
            
            }
        }
        
        //目前的分頁資料
        object pagingObj;
        if (responseDict.TryGetValue ("paging", out pagingObj)) {
            Dictionary<string, object> pagingDict = (Dictionary<string, object>)pagingObj;
            // Both flags are cleared first so that a page without a "next" or "previous" link
            // hides that button. For example, the last page carries only "previous" and leaves
            // mIsHaveNext false. A reply with no paging block leaves the flags and URLs unchanged.
            mIsHaveNext = false;
            mIsHavePrevious = false;
            
            if (pagingDict.ContainsKey("next")) {
               mNextUrl = (string)pagingDict["next"];
               Debug.Log("Next:" + mNextUrl);
               mIsHaveNext = true; 
            }
            if (pagingDict.ContainsKey("previous")) {
               mPreviousUrl = (string)pagingDict["previous"];
               Debug.Log("previous:" + mPreviousUrl);
               mIsHavePrevious = true;
            }
            
        }
    }
	     
	private void FriendCallBack(FBResult result){
        Debug.Log("FriendCallBack:" + result.Text);
        if (result.Error != null) return;
        
        Dictionary<string, object> responseDict = Json.Deserialize(result.Text) as Dictionary<string, object>;
        object dataObj;
        List <object> listData = new List<object>();
        
        foreach ( KeyValuePair<string, object> item in responseDict) {
            Debug.Log("Response Key:" + item.Key + ", Value:" + item.Value.ToString());
        }
        
        if (responseDict.TryGetValue ("data", out dataObj)) {
        
            listData = (List<object>)dataObj;
            
            for (int i = 0; i < listData.Count; i++) {
                Dictionary<string, object> listDict = (Dictionary<string, object>)listData[i];
                Dictionary<string, string> eachFriendDict = new Dictionary<string, string>();
                
                // Each entry must carry picture.data.url, and the nested casts follow that path to
                // the picture address.
                Dictionary<string, object> pictureDict = (Dictionary<string, object>)listDict["picture"];
                Dictionary<string, object> pictureDataDict = (Dictionary<string, object>)pictureDict["data"];
                
                eachFriendDict["id"] = (string)listDict["id"];
                eachFriendDict["name"] = (string)listDict["name"];
                eachFriendDict["image_url"] = (string)pictureDataDict["url"];
            
                mFriendList.Add(eachFriendDict);
                // Starts one download per friend at once, so the pictures can arrive in any order.
                StartCoroutine(GetFriendPic(eachFriendDict["image_url"]));
            
            }
            
            Debug.Log("friend number:" + mFriendList.Count);
            
            // The array is sized to the whole list and not just this page, so index i pairs with
            // mFriendList[i].
            mFriendPicKeyAy = new string[mFriendList.Count];
            
            for (int i = 0; i < mFriendList.Count;i ++) {
                
                mFriendPicKeyAy[i] = mFriendList[i]["image_url"];
            }
        }
        
        //Paging
        object pagingObj;
        if (responseDict.TryGetValue ("paging", out pagingObj)) {
            Dictionary<string, object> pagingDict = (Dictionary<string, object>)pagingObj;
            
            foreach ( KeyValuePair<string, object> item in pagingDict) {
                Debug.Log("key:" + item.Key + ", value:" + item.Value.ToString());
            }
            
            
        }
    }

	IEnumerator GetFriendPic(string url) {
       	WWW www = new WWW(url);
        yield return www;
       
        // When several downloads share a URL, the first one to finish is kept.
        if (!mFriendPicDic.ContainsKey(url)) {
            mFriendPicDic.Add(url, www.texture);    
        }
        
        
    }
    
    IEnumerator GetNextPageFriend(string url) {
       	WWW www = new WWW(url);
        yield return www;
        // A failed download leaves the list and the buttons as they were.
        if (www.error != null) yield break;
       
        SaveFriendsData(www.text);    
    }
    
	private void UserCallBack(FBResult result){
        Debug.Log("UserCallBack:" + result.Text);
		
        IDictionary dict = Json.Deserialize(result.Text) as IDictionary;
        
        // An error reply, or one that does not parse to a dictionary, leaves the name as it was.
        if (result.Error != null || dict == null) return;
        fbname = dict["name"].ToString();
	}
	
	IEnumerator GetImage(){
        // Fetches the logged-in user's large profile picture; once it is assigned, OnGUI draws it
        // in its fixed rectangle.
        WWW www = new WWW("https://graph.facebook.com/" + FB.UserId  +"/picture?type=large");
		
        yield return www;
        image = www.texture;
	}

}
