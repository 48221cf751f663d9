/*
 * Fetches the current time from a web service in a coroutine and passes it to a callback as text.
 * On a 200 response it marks the game as online and passes on the body minus its first two
 * characters. On a timeout, network error or any other status the callback gets null.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking;
using System;

namespace SydaTia.Game
{
    public class NetworkTimer : Ixberex.TMonoSingleton<NetworkTimer>
    {
        string m_ReqUrl = "http://www.hko.gov.hk/cgi-bin/gts/time5a.pr?a=1";

        public void GetNetTime(Action<string> callback)
        {
            StartCoroutine(RequestTime(callback));
        }

        IEnumerator RequestTime( Action<string> callback)
        {
            var www = UnityWebRequest.Get(m_ReqUrl);
            // The timeout is in seconds, so a server slower than three seconds leads to a null
            // result.
            www.timeout = 3;
            yield return www.Send();
            if (www.isDone && !www.isNetworkError && www.responseCode == 200)
            {
                GameMgr.s_GameInNet = true;
                string responseTime = www.downloadHandler.text.Substring(2);
                Ixberex.Log.i(responseTime);
                callback(responseTime);
            }
            else
            {
                callback(null);
            }
            www.Dispose();
        }
    }
}
