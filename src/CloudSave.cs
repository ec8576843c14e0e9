/*
 * Keeps the player's progress in sync with a remote account service by logging in with the
 * player's id as both username and password. Check starts an attempt only when none is in progress
 * and either force is set or interTime has passed since lastTime. A login rejected for bad
 * credentials downloads the registration form, registers and logs in again. A successful login
 * downloads the account fields for SaveCentral.Merge. When processing turns false, the end
 * callbacks fire, and DeadTrigger forces that after 60 seconds.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public static class CloudSave {
	#region VARS
	/// <summary>
	/// 900 seconds, so an unforced sync runs at most every 15 minutes; failures set lastTime so
	/// that a retry comes after half of that, 450 seconds.
	/// </summary>
	const float interTime=3600*0.25f;

	public static bool logged;
	public static int id=-1;
	public static AS_AccountInfo account;
	public static AS_MySQLField hopSave;
	public static AS_MySQLField ssSave;
	public static bool processing;

	/// <summary>
	/// -1 marks never checked; the first Check sets it to Time.time-interTime, so the interval
	/// already counts as elapsed.
	/// </summary>
	static float lastTime=-1;
	public static bool enabledS=true;

	static string lastId=string.Empty;
	#endregion

	#region INFO
	public static void Init(){
		account=new AS_AccountInfo();
	}
	public static void Connected(){
		if(account==null){ Init(); }
		if(enabledS){
			Check(true);
		}else{
			// Sets lastTime so that Time.time - lastTime is at least 900, which makes the next
			// Check run.
			lastTime=-interTime;
		}
	}
	#endregion

	#region SAVE
	static Action<bool> actionEnd;
	static Action<bool>	actionEndTemp;
	public static bool Check(bool force=false,Action<bool> _action=null){
		if(account==null){ Init(); }
		if(lastTime==-1){ lastTime=Time.time-interTime; }
		// The one-shot callback is queued even when no attempt starts, and it then fires when a
		// later attempt ends.
		actionEndTemp+=_action;
		bool attempted=false;
		if(!processing){
			if(force || Time.time - lastTime >= interTime){
				// Ranking.id is preferred, then SaveCentral.currentID; with neither, no attempt is
				// made and false is returned.
				lastId=Ranking.id;
				if(string.IsNullOrEmpty(lastId)){
					lastId=SaveCentral.currentID;
				}
				if(!string.IsNullOrEmpty(lastId)){
					attempted=true;
					Login(lastId,lastId);
				}
			}
		}
		return attempted;
	}
	public static void RegisterActionEnd(Action<bool> _action){
		actionEnd+=_action;
	}
	public static void SetProcessing(bool _mode,bool _success){
		// End callbacks fire only on a change from processing to idle, so repeated false calls do
		// not fire them twice. actionEnd stays registered, while actionEndTemp is cleared after
		// one use.
		if(_mode!=processing && !_mode){
			ProcessEnd(_success);
		}
		processing=_mode;
	}
	static void ProcessEnd(bool _success){
		if(actionEnd!=null){
			actionEnd(_success);
		}
		if(actionEndTemp!=null){
			actionEndTemp(_success);
			actionEndTemp=null;
		}
	}
	/// <summary>
	/// After 60 seconds it ends any attempt still running as a failure, then destroys its own
	/// caller object.
	/// </summary>
	public static IEnumerator DeadTrigger(AS_CoroutineCaller _caller){
		yield return new WaitForSeconds(60);
		if(processing){
			SetProcessing(false,false);
		}
		AS_Methods.Destroy(_caller);
	}
	#region METHODS
	static void Login(string _user,string _token){
		SetProcessing(true,false);
		var caller=AS_CoroutineCaller.Create();
		caller.StartCoroutine(AS_Login.TryToLogin(_user,_token,delegate(string value) {
			AS_Methods.Destroy(caller);
			LoginAttempted(value);
		},null));
		var timeoutCaller=AS_CoroutineCaller.Create();
		timeoutCaller.StartCoroutine(DeadTrigger(timeoutCaller));
	}
	static void LoginAttempted(string callbackMessage){
		if(AS_ErrorHandling.IsAnError(callbackMessage)){
			// Only this exact message leads to registration; any other error ends the attempt and
			// schedules a retry after 450 seconds.
			if(callbackMessage=="Error: Invalid Username / Password"){
				UnityEngine.Debug.Log("REGISTER");
				AS_MySQLFieldMethods.TryToDownloadRegistrationForm(account,delegate(string message) { 
					RegistrationFormDownloaded(message);
				},null);
			}else{
				lastTime=Time.time-interTime*0.5f;
				SetProcessing(false,false);
			}
		}else{
			// A successful reply is the numeric account id; Convert.ToInt32 throws FormatException
			// on anything else.
			int i=Convert.ToInt32(callbackMessage);
			OnSuccessfulLogin(i);
		}
	}
	static void OnSuccessfulLogin(int _id){
		logged=true;
		id=_id;
		AS_MySQLFieldMethods.TryToDownload(account, _id, delegate(string message) { 
			AccountInfoDownloaded(message);
		},null);
	}
	static void RegistrationAttempted(string callbackMessage){
		if(AS_ErrorHandling.IsAnError(callbackMessage)){
			UnityEngine.Debug.Log(callbackMessage);
			lastTime=Time.time-interTime*0.5f;
			SetProcessing(false,false);
		}else{
			UnityEngine.Debug.Log("REGISTERED");
			UnityEngine.Debug.Log(account.customInfo.entryGame);
			// After registering, the same id is used to log in again.
			Login(lastId,lastId);
		}
	}
	static void RegistrationFormDownloaded(string callbackMessage){
		if(AS_ErrorHandling.IsAnError(callbackMessage)){
			UnityEngine.Debug.Log("REGISTRATION FAILED: "+callbackMessage);
			lastTime=Time.time-interTime*0.5f;
			SetProcessing(false,false);
		}else{
			foreach(AS_MySQLField field in account.fields){
				// The username and password fields both get the player id, as Login expects, and
				// the fields whose names contain hop or garvevio are kept as hopSave and ssSave.
				if(field.name.ToLower()=="id" || field.name.ToLower()=="custominfo" || field.name.ToLower()=="isactive"){ continue; }
				if(field.name.ToLower().Contains("username")){ 
					field.stringValue=lastId;
				}
				if(field.name.ToLower().Contains("password")){ 
					field.stringValue=lastId;
				}
				if(field.name.ToLower().Contains("hop")){ 
					hopSave=field;
				}
				if(field.name.ToLower().Contains("garvevio")){ 
					ssSave=field;
				}
			}
			AS_MySQLFieldMethods.TryToRegister(account,delegate(string message) { RegistrationAttempted(message); },null);
		}
	}
	/// <summary>
	/// Uploads the current account fields under the id from the last login.
	/// </summary>
	public static void Save(){
		AS_MySQLFieldMethods.TryToUpload(account,id,delegate(string message) { 
			AccountInfoUploaded(message);
		},null);
	}
	static void AccountInfoUploaded(string message){
		if(message.ToLower().Contains("error")){
			//If an error, incorrect account id, or lacking permissions
		}else{
			//Success.
		}
	}
	static void AccountInfoDownloaded(string message){
		if(message.ToLower().Contains("error")){
			lastTime=Time.time-interTime*0.5f;
			SetProcessing(false,false);
			//If an error, incorrect account id, or lacking permissions
		}else{
			foreach(AS_MySQLField field in account.fields){
				if(field.name.ToLower().Contains("hop")){ 
					hopSave=field;
				}
				if(field.name.ToLower().Contains("garvevio")){ 
					ssSave=field;
				}
			}
			// Only a successful download resets the interval timer, before the merge.
			lastTime=Time.time;
			SaveCentral.Merge(lastId);
		}
	}
	#endregion
	#endregion
}
