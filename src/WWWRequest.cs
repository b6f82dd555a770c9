/*
 * Sends one JSON request to the game server and hands the parsed answer to a callback.
 * ExecuteRequest serializes the parameters, encrypts them with EncryptionTool, URL-escapes the
 * result and posts it as a q= form body to ServerUrl plus the method path. It then runs
 * WaitForRequest on NetworkWrapper's coroutine host.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using SimpleJSON;
using UnityEngine;

public class WWWRequest
{
    public const string ServerSuffix = "";
    public const string QueryString = "q=";

    /// <summary>
    /// The server's address; the example and the tests point it at the server stand-in.
    /// </summary>
    public static string ServerUrl = "https://api.game-server.example/json/TactileWars/v1/";

    internal const string Key = "YOUR_AES_KEY_PLACEHOLDER";

    internal const string KEYIV = Key;
    /// <summary>
    /// Raw response text, still encrypted; it stays empty when the request fails.
    /// </summary>
    private string m_result = string.Empty;

    /// <summary>
    /// Held per instance, so one instance serves one request at a time; a second ExecuteRequest
    /// before the answer arrives replaces both fields the running coroutine reads.
    /// </summary>
    private WWW m_www;
    private Action<bool, JSONNode> m_action;

    private void Log(string text)
    {
    }

    public WWWRequest()
    {
    }

    public string ResultRequest
    {
        get { return m_result; }
    }

    public void ExecuteRequest(string methodUrl, Action<bool, JSONNode> action, params KeyValuePair<string, object>[] parameters)
    {
        m_action = action;
        string json = JsonFromParameters(parameters).ToString();
        Log(json);
        // Escaping is needed because the encrypted text travels as a form value after the q=
        // prefix.
        string data = QueryString + WWW.EscapeURL(EncryptionTool.AES_encrypt(json));
        Log(data);
        m_www = new WWW(ServerUrl + methodUrl, Encoding.UTF8.GetBytes(data));
        NetworkWrapper.Instance.StartCoroutine(WaitForRequest());
    }

    public IEnumerator WaitForRequest()
    {
        yield return m_www;

        string headers = string.Empty;
        // Header values are joined with no names or separators.
        foreach (KeyValuePair<string, string> header in m_www.responseHeaders)
        {
            headers += header.Value;
        }

        Log("Response headers : " + headers);

        if (m_www.error == null)
        {
            m_result = m_www.text;
            string decrypt = EncryptionTool.AES_decrypt(m_result);
            Log("*****************Network answer: " + decrypt);

            JSONNode nodeAnswer = null;
            // The callback's first argument flags failure: a decrypted answer is parsed and passed
            // with false, while an empty decryption gives true and null.
            if (!string.IsNullOrEmpty(decrypt))
            {
                nodeAnswer = JSON.Parse(decrypt);
                if (m_action != null)
                {
                    m_action(false, nodeAnswer);
                }
            }
            else
            {
                if (m_action != null)
                {
                    m_action(true, null);
                }
            }
        }
        else
        {
            UnityEngine.Logger.LogError("WWWJSONRequest Error: " + m_www.error);

            if (m_action != null)
            {
                // A transport error passes true with the error message converted to a JSONNode.
                m_action(true, m_www.error);
            }
        }
    }

    /// <summary>
    /// Null becomes the string "NULL", boxed ints stay numeric, and any other type uses ToString;
    /// for ("id", 5) and ("name", null) the object holds id 5 and name "NULL".
    /// </summary>
    private static JSONClass JsonFromParameters(KeyValuePair<string, object>[] parameters)
    {
        JSONClass jsonObjConnect = new JSONClass();;

        foreach (KeyValuePair<string, object> param in parameters)
        {
            if (param.Value == null)
            {
                jsonObjConnect[param.Key] = "NULL";
            }
            else if (param.Value.GetType() == typeof (int))
            {
                jsonObjConnect[param.Key].AsInt = (int) param.Value;
            }
            else if (param.Value.GetType() == typeof (KeyValuePair<string, object>[]))
            {
                // A nested parameter array follows the same rules, one level deep, and is then
                // stored as its serialized string with DontEscape set.
                KeyValuePair<string, object>[] paramStruct = (KeyValuePair<string, object>[]) param.Value;
                JSONClass jsonObjStruct = new JSONClass();
                foreach (KeyValuePair<string, object> subParam in paramStruct)
                {
                    if (subParam.Value == null)
                    {
                        jsonObjStruct[subParam.Key] = "NULL";
                    }
                    else if (subParam.Value.GetType() == typeof (int))
                    {
                        jsonObjStruct[subParam.Key].AsInt = (int) subParam.Value;
                    }
                    else
                    {
                        jsonObjStruct[subParam.Key] = subParam.Value.ToString();
                    }
                }
                jsonObjConnect[param.Key] = jsonObjStruct.ToString();
                jsonObjConnect[param.Key].DontEscape = true;
            }
            else
            {
                jsonObjConnect[param.Key] = param.Value.ToString();
            }
        }

        return jsonObjConnect;
    }
}
