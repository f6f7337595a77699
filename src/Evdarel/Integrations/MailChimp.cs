/*
 * Subscribes a name and email to a MailChimp list through the API's JSON subscribe call, run as a
 * Unity coroutine. The public Subscribe clears state, stores a callback and sets the mode. It then
 * posts the JSON body and waits for the reply. On success, or on the "already subscribed" error,
 * the response is recorded and GrantAccessToKazahstan is called. Any other error is recorded as a
 * server error. The callback fires last in every case, so callers read the outcome from
 * MCResponse.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

namespace Evdarel.Integrations
{
	public class MailChimp : MonoBehaviour
	{
		const string MCDataCenter = "us8";
		const string MCEnpoint = "https://{0}.api.mailchimp.com/2.0/";
		const string MCSubscibePath = "lists/subscribe.json";

		private enum Mode
		{
			Idle,
			RetrievingListId,
			Subscribing
		}

		/// <summary>
		/// Set to Subscribing before the request starts; OnSuccess and OnFailed branch on it.
		/// </summary>
		private Mode currentMode;
		private Action callback;

		private MailChimpResponse _mcResponse;
		public MailChimpResponse MCResponse { get { return _mcResponse; } }

		public void Subscribe(string firstName, string lastName, string email, Action callback)
		{
			// MCResponse stays null until the new request finishes. Reset only clears fields: a
			// coroutine from an earlier call keeps running and will report through whichever
			// callback is stored when it ends.
			Reset();

			this.callback = callback;

			Subscribe(firstName, lastName, email);
		}

		private void Reset()
		{
			callback = null;
			_mcResponse = null;
			currentMode = Mode.Idle;
		}

		private void Subscribe(string firstName, string lastName, string email)
		{
			currentMode = Mode.Subscribing;
			WWW result = GetWWWRequest(firstName, lastName, email);
			StartCoroutine(WaitForRequest(result));
		}

		private IEnumerator WaitForRequest(WWW www)
		{
			// Yielding a WWW suspends the coroutine until the request completes or fails.
			yield return www;
			
			if (www.error == null)
			{
				_mcResponse = new MailChimpResponse();
				_mcResponse.Code = MailChimpResponse.ResponseCode.OK;
				_mcResponse.Message = www.text;
				OnSuccess();
			} 
			else 
			{
				// int.MinValue stands for "no API code" and falls through to the default case.
				// When the header is present, int.Parse expects it to hold an integer.
				int APIErrorCode = int.MinValue;
				string apiErrorHeader = "X-MAILCHIMP-API-ERROR-CODE";
				if (www.responseHeaders.ContainsKey(apiErrorHeader))
				{
					APIErrorCode = int.Parse(www.responseHeaders[apiErrorHeader]);
				}
				_mcResponse = new MailChimpResponse();
				switch (APIErrorCode) {
					// Code 214 still goes through OnFailed, but it grants the same unlock as a
					// successful subscribe.
					case 214:  //Email already subscribed
						_mcResponse.Code = MailChimpResponse.ResponseCode.AlreadySubscribed;
						_mcResponse.Message = Localization.LocalizationManager.getLocalizedString("MC_API_Error_Duplicate", "---").ToLower();
                        UnlockManager.Instance.GrantAccessToKazahstan();
						break;
					default:  //Unknown, generic
						_mcResponse.Code = MailChimpResponse.ResponseCode.ServerError;
						_mcResponse.Message = Localization.LocalizationManager.getLocalizedString("MC_API_Error_Generic", "---").ToLower();
						break;
				}
				OnFailed();
			}
		}

		private WWW GetWWWRequest(string firstName, string lastName, string email)
		{
			WWWForm form = new WWWForm();
			Dictionary<string,string> headers = form.headers;
			// Content-Type is set to JSON because the body is a serialized JSON object, not form
			// fields.
			headers["Content-Type"] = "application/json";
			
			//Build JSON payload
			Hashtable post = new Hashtable();
			post.Add("apikey", "YOUR_MAILCHIMP_API_KEY"); //API Key
			post.Add("id", "YOUR_MAILCHIMP_LIST_ID"); // List ID

			Hashtable email_type_val = new Hashtable();
			email_type_val.Add("email",email);
			// The email is nested as an object with an "email" key, and the names go under
			// merge_vars as FNAME and LNAME.
			post.Add("email", email_type_val); //email
			Hashtable mergeVars = new Hashtable();
			mergeVars.Add("FNAME", firstName);
			mergeVars.Add("LNAME", lastName);
			post.Add("merge_vars", mergeVars);

			byte[] pData = System.Text.Encoding.UTF8.GetBytes(MiniJSON.Json.Serialize(post));
			// Passing post data makes WWW send a POST to the endpoint from ParseAPIPath with the
			// subscribe path appended.
			return new WWW (ParseAPIPath() + MCSubscibePath, pData, headers);
		}

		private void OnFailed()
		{
			switch (currentMode) {
			case Mode.Subscribing:
				// Response already set in WaitForRequest
				break;
			case Mode.RetrievingListId:
				break;
			default:
				break;
			}

			// Runs after _mcResponse is assigned, so the callback can read MCResponse.
			if (callback != null)
			{
				callback();
			}
		}
		
		private void OnSuccess()
		{
			switch(currentMode)
			{
			case Mode.Subscribing:
				UnlockManager.Instance.GrantAccessToKazahstan();
				break;
			case Mode.RetrievingListId:
				break;
			default:
				break;
			}

			if (callback != null)
			{
				callback();
			}
		}

		private byte[] GetBytes(string str)
		{
			byte[] bytes = new byte[str.Length * sizeof(Char)];
			System.Buffer.BlockCopy(str.ToCharArray(), 0, bytes, 0, bytes.Length);
			return bytes;
		}

		private string ParseAPIPath()
		{
			// Puts MCDataCenter into the {0} slot of the endpoint template.
			return string.Format(MCEnpoint, MCDataCenter);
		}
	}
}
