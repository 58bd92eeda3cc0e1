// Stand-in for the Facebook sign-in and Graph API service (FB, FBResult, Facebook.HttpMethod): not rebuilt, local only, prints each call and answers from the request it got.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public delegate void InitDelegate();
public delegate void HideUnityDelegate(bool isGameShown);
public delegate void FacebookDelegate(FBResult result);

public class FBResult
{
	public string Text;
	public string Error;

	public FBResult(string text, string error)
	{
		Text = text;
		Error = error;
	}
}

public static class FB
{
	static bool loggedIn;

	public static bool IsLoggedIn {
		get { return loggedIn; }
	}

	public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null, string authResponse = null)
	{
		Console.WriteLine("Facebook: Init");
		if (onInitComplete != null)
			onInitComplete();
	}

	public static void Login(string scope, FacebookDelegate callback = null)
	{
		loggedIn = true;
		Console.WriteLine("Facebook: Login scope \"" + scope + "\" (signed in locally)");
		if (callback != null)
			callback(new FBResult("{\"is_logged_in\":true,\"scope\":" + Quote(scope) + "}", null));
	}

	public static void API(string query, Facebook.HttpMethod method, FacebookDelegate callback = null, WWWForm formData = null)
	{
		string request = "{\"path\":" + Quote(query) + ",\"method\":" + Quote(method.ToString()) + ",\"fields\":" + Fields(formData) + "}";
		Console.WriteLine("Facebook: API " + request);
		FBResult result;
		if (loggedIn)
			result = new FBResult(request, null);
		else
			result = new FBResult(null, "not logged in");
		if (callback != null)
			callback(result);
	}

	public static void Logout()
	{
		loggedIn = false;
		Console.WriteLine("Facebook: Logout");
	}

	static string Fields(WWWForm form)
	{
		StringBuilder sb = new StringBuilder("{");
		if (form != null) {
			bool first = true;
			foreach (KeyValuePair<string, object> field in form.fields) {
				if (!first)
					sb.Append(",");
				first = false;
				sb.Append(Quote(field.Key)).Append(":");
				byte[] bytes = field.Value as byte[];
				if (bytes != null)
					sb.Append(Quote("<" + (IsPng(bytes) ? "png" : "binary") + ", " + bytes.Length + " bytes>"));
				else
					sb.Append(Quote(field.Value == null ? null : field.Value.ToString()));
			}
		}
		sb.Append("}");
		return sb.ToString();
	}

	static bool IsPng(byte[] bytes)
	{
		return bytes.Length >= 4 && bytes[0] == 0x89 && bytes[1] == (byte)'P' && bytes[2] == (byte)'N' && bytes[3] == (byte)'G';
	}

	// Quotes a value JSON-style, escaping only quote and backslash: line breaks stay as they are,
	// so a plain message (the game's has a line break) appears in the text exactly as sent.
	static string Quote(string s)
	{
		if (s == null)
			return "null";
		return "\"" + s.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
	}
}

namespace Facebook
{
	public enum HttpMethod { GET, POST, DELETE }
}
