/*
 * Base for JSON web calls to the parent email service. A subclass sets mMethodName, builds a body
 * and calls SendRequest. SendRequest posts the body to the debug or release base URL plus the
 * method name, then waits for the reply in a coroutine. Response turns an HTTP error, a body that
 * fails to deserialise, or a nonzero ErrorId into a Failed event, and passes anything else to the
 * subclass's ResponseSuccess. The form helpers add token, app, platform and language fields for
 * WWWForm-based calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public abstract class WebMethod
{
	protected string mMethodName;

	protected static string LatestSecurityToken { get; set; }

	public bool UseHTTPS { get; set; }

	public event CalletorClient.EventHandlerError Failed;

	private void OnFailed(EventArgsWebError eventArgsWebError)
	{
		if (Failed != null)
		{
			Failed(this, eventArgsWebError);
		}
	}

	protected virtual string GetURL()
	{
		string result = "";

		// Debug.isDebugBuild is true in the editor and in development builds, which therefore use
		// the dev endpoint.
		if (Debug.isDebugBuild)
		{
			result = "https://parent-email.example/dev/parent-email-service/TelvoVel/";
		}
		else
		{
			result = "https://parent-email.example/prod/parent-email-service/TelvoVel/";
		}

		return result;
	}

	//Using TelvoVel's AWS API Gateway - if the URL needs changing we will have to change this.
	protected void SendRequest(byte[] data)
	{
		// The method name is appended directly, so a subclass that sets it to send posts to the
		// chosen base URL followed by send.
		string urlWithMethodName = GetURL() + mMethodName;

		DebugUtils.LogMessage(MessageFilter.System, "WebMethod.SendRequest - {0}", urlWithMethodName);
		DebugUtils.AssertMessage(!string.IsNullOrEmpty(mMethodName), "WebMethod.SendRequest - method name is not set for {0}", GetType());

		//Create headers
		Dictionary<string, string> headers = new Dictionary<string, string>();
		headers.Add("Content-Type", "application/json");
		headers.Add("x-api-key", "YOUR_API_KEY");

		// Passing a body makes WWW send a POST with these headers.
		WWW www = new WWW(urlWithMethodName, data, headers);

		// WebMethod is not a MonoBehaviour, so the wait runs on the CalletorUtils object.
		CalletorUtils.Get.StartCoroutine(WaitForResponse(www));
	}

	protected IEnumerator WaitForResponse(WWW www)
	{
		yield return www;

		Response(www);
	}

	protected virtual void Response(WWW www)
	{
		DebugUtils.LogMessage(MessageFilter.System, "WebMethod.Response {0}", mMethodName);

		// A non-empty error ends here with WebError.Http, and the body is never parsed.
		if (!string.IsNullOrEmpty(www.error))
		{
			DebugUtils.LogWarning("WebMethod.Response www.error {0} - {1}", mMethodName, www.error);
			OnFailed(new EventArgsWebError(WebError.Http, www.error));
			return;
		}

		DebugUtils.LogMessage(MessageFilter.System, "WebMethod.Response {0} - www.text {1}", mMethodName, www.text);

		WebResponse webResponse = null;
		try
		{
			webResponse = DeserialiseResponse(www.text);
		}
		catch (Exception e)
		{
			DebugUtils.LogError("WebMethod.Response {0} - Failed to deserialise response.  Exception {1}, message {2}", mMethodName, e, e.Message);
			OnFailed(new EventArgsWebError(WebError.Deserialisation, string.Format("Failed to deserialise response from {0}", mMethodName)));
			return;
		}

		// A body can parse and still carry a server error. Only an ErrorId of 0 counts as success.
		if (webResponse.ErrorId != 0)
		{
			DebugUtils.LogWarning("WebMethod.Response {0} - {1}, {2}", mMethodName, webResponse.ErrorId, webResponse.ErrorMessage);
			OnFailed(new EventArgsWebError(webResponse.ErrorId, webResponse.ErrorMessage));
			return;
		}

		ResponseSuccess(webResponse);
	}

	protected abstract WebResponse DeserialiseResponse(string response);

	protected abstract void ResponseSuccess(WebResponse webResponse);

	protected void AddSecurityToken(WWWForm form)
	{
		// The assert only reports a missing token. The field is then left out of the form rather
		// than sent empty.
		DebugUtils.AssertMessage(LatestSecurityToken != null, "WebMethod.AddSecurityToken - security token is null");

		if (LatestSecurityToken != null)
		{
			form.AddField("securityToken", LatestSecurityToken, Encoding.UTF8);
		}
	}

	protected void AddAppName(WWWForm form)
	{
		form.AddField("app", "TelvoVel", Encoding.UTF8);
	}

	protected void AddPlatform(WWWForm form)
	{
		form.AddField("platform", Application.platform.ToString(), Encoding.UTF8);
	}

	protected void AddLanguage(WWWForm form)
	{
		form.AddField("language", Application.systemLanguage.ToString(), Encoding.UTF8);
	}
}
