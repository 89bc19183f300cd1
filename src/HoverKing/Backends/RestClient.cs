/*
 * Sends GET, POST and PUT requests to the host that each subclass returns from GetDestination.
 * Each public or protected helper reads the host at call time and runs a UnityWebRequest coroutine
 * on this MonoBehaviour. Bodies are the message's string form, Base64-encoded and wrapped in
 * single quotes. Every reply goes through IsError and then SuccessHandler, which strips double
 * quotes and Base64-decodes the body. The caller's DoResponse is called once per request, with
 * either an error text or the decoded body.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Google.Protobuf;
using UnityEngine;
using UnityEngine.Networking;

namespace GalroVan.HoverKing.Backends
{
    public abstract class RestClient : MonoBehaviour
    {
        /// <summary>
        /// On failure, responseContext carries the request's error text. On success it carries the
        /// decoded response body.
        /// </summary>
        public delegate void DoResponse(bool bSuccess, long statusCode, string responseContext);
        
        protected abstract string GetDestination();

        /// <summary>
        /// Turns text into its UTF-8 bytes and then into Base64. For example, "hi" becomes "aGk=".
        /// </summary>
        public static string Encoding(string decoded)
        {
            return Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(decoded));
        }

        /// <summary>
        /// Reverses Encoding. Convert.FromBase64String throws a FormatException when the input is
        /// not valid Base64.
        /// </summary>
        public static string Decoding(string encoded)
        {
            return System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(encoded));
        }

        /// <summary>
        /// The route is appended directly to the host, so it should begin with "/".
        /// </summary>
        protected void RequestPost(string route, IMessage message, DoResponse doResponse)
        {
            StartCoroutine(DoItRequestPost(GetDestination(), route, message, doResponse));
        }

        protected void RequestGet(string route, string Params, DoResponse doResponse)
        {
            StartCoroutine(DoItRequestGet(GetDestination(), route, Params, doResponse));
        }

        /// <summary>
        /// Adds CosmosUid as a query parameter, and bEditor=true only when bEditor is set.
        /// </summary>
        protected void RequestPut(string uri, string cosmosUid, bool bEditor, IMessage message, DoResponse doResponse)
        {
            StartCoroutine(DoItRequestPut(GetDestination(), uri, cosmosUid, bEditor, message, doResponse));
        }

        /// <summary>
        /// Like RequestPut, but it sends the bearer value in a header named "bearer" and has no
        /// editor flag.
        /// </summary>
        protected void PutWithHeader(string url, string cosmosUid, string bearer, IMessage message, DoResponse onDoItResponse)
        {
            StartCoroutine(DoItRequestPutWithHeader(GetDestination(), url, cosmosUid, bearer, message,
                onDoItResponse));
        }

        private IEnumerator DoItRequestGet(string destinationUrl, string route, string Params, DoResponse doResponse)
        {
            // An empty Params string leaves the route bare. Otherwise "/api/service" with
            // "ServiceCode=X" becomes "/api/service?ServiceCode=X".
            var uri = string.Empty.Equals(Params) ? route : route + "?" + Params;

            Debug.LogFormat("GET {0} \nHost : {1}", uri, destinationUrl);
            using (UnityWebRequest r = UnityWebRequest.Get(destinationUrl + uri))
            {
                yield return r.SendWebRequest();
                // A network error reaches the callback here, without the logging that IsError
                // does. HTTP error codes fall through to IsError.
                if (r.isNetworkError)
                {
                    doResponse(false, r.responseCode, r.error);
                    yield break;
                }

                if (IsError(uri, r.isNetworkError, r.responseCode, r.error, doResponse))
                {
                    yield break;
                }

                SuccessHandler(uri, r.downloadHandler.text, r.responseCode, doResponse);
            }
        }

        private IEnumerator DoItRequestPost(string destinationUrl, string uri, IMessage message, DoResponse doResponse)
        {
            Debug.LogFormat("POST {0} \nHost : {1}\n{2}", uri, destinationUrl, message.ToString());
            using (UnityWebRequest r = new UnityWebRequest(destinationUrl + uri, "POST"))
            {
                // The body is ' + Base64(message text) + ', sent as application/json. The server
                // has to strip the quotes before it decodes the body.
                var sendmessage = System.Text.Encoding.UTF8.GetBytes("'" + Encoding(message.ToString()) +
                                                                     "'");
                UploadHandler handler = new UploadHandlerRaw(sendmessage)
                {
                    contentType = "application/json"
                };
                r.uploadHandler = handler;
                r.downloadHandler = new DownloadHandlerBuffer();
                yield return r.SendWebRequest();

                if (IsError(uri, r.isNetworkError, r.responseCode, r.error, doResponse))
                {
                    yield break;
                }

                SuccessHandler(uri, r.downloadHandler.text, r.responseCode, doResponse);
            }
        }

        private IEnumerator DoItRequestPutWithHeader(string destinationAddress, string url, string cosmosUid,
            string bearer, IMessage message, DoResponse onDoItResponse)
        {
            Debug.Log(string.Format("RestClient, Request PutWithHeader, Address : {0}, Url : {1}", destinationAddress,
                url));

            // Unlike the other PUT, this one adds no editor flag.
            string fullUrl = destinationAddress + url + "?CosmosUid=" + cosmosUid;

            using (UnityWebRequest r = new UnityWebRequest(fullUrl, "PUT"))
            {
                r.SetRequestHeader("bearer", bearer);

                var sendmessage = System.Text.Encoding.UTF8.GetBytes("'" + Encoding(message.ToString()) +
                                                                     "'");
                UploadHandler handler = new UploadHandlerRaw(sendmessage)
                {
                    contentType = "application/json"
                };
                r.uploadHandler = handler;
                r.downloadHandler = new DownloadHandlerBuffer();
                yield return r.SendWebRequest();

                if (IsError(fullUrl, r.isNetworkError, r.responseCode, r.error, onDoItResponse))
                {
                    yield break;
                }

                SuccessHandler(fullUrl, r.downloadHandler.text, r.responseCode, onDoItResponse);
            }
        }

        private IEnumerator DoItRequestPut(string destinationUrl, string uri, string cosmosUid, bool bEditor,
            IMessage message, DoResponse doResponse)
        {
            // With bEditor, the URL becomes host + uri + "?CosmosUid=<uid>&bEditor=true".
            string url = destinationUrl + uri + "?CosmosUid=" + cosmosUid;
            if (bEditor)
            {
                url += "&bEditor=true";
            }

            Debug.Log(string.Format("[PUT] {0} Requested, message : {1}", url, message));

            using (UnityWebRequest r = new UnityWebRequest(url, "PUT"))
            {
                var sendmessage = System.Text.Encoding.UTF8.GetBytes("'" + Encoding(message.ToString()) +
                                                                     "'");
                UploadHandler handler = new UploadHandlerRaw(sendmessage)
                {
                    contentType = "application/json"
                };
                r.uploadHandler = handler;
                r.downloadHandler = new DownloadHandlerBuffer();
                yield return r.SendWebRequest();

                if (IsError(uri, r.isNetworkError, r.responseCode, r.error, doResponse))
                {
                    Debug.LogError(string.Format("[PUT] {0} request is failed. Message : {1}", url, message));
                    yield break;
                }
                Debug.Log(string.Format("[PUT] {0} request is success. Message : {1}", url, message));
                SuccessHandler(uri, r.downloadHandler.text, r.responseCode, doResponse);
            }
        }

        private void SuccessHandler(string url, string text, long statusCode, DoResponse doResponse)
        {
            Debug.LogFormat("Url : {0}, StatusCode : {1}, Message : {2}", url, statusCode, text);
            // The reply is expected to be a Base64 string, possibly in JSON quotes. Trimming
            // removes the quotes before decoding; a body that is not Base64 makes Decoding throw
            // before the callback runs.
            doResponse?.Invoke(true, statusCode, Decoding(text.Trim(new char[] {'\"'})));
        }

        private bool IsError(string url, bool bNetworkError, long responseCode, string errormessage, DoResponse doResponse)
        {
            // A network error or any 4xx/5xx code counts as failure. Every other code is passed on
            // as success.
            if (bNetworkError || 400 <= responseCode)
            {
                Debug.LogError(string.Format("{0} request is error, message : {1}", url, errormessage));
                doResponse?.Invoke(false, responseCode, errormessage);
                return true;
            }
            else
            {
                Debug.Log(string.Format("{0} request is Success, Code : {1}", url, responseCode));
                return false;
            }
        }
    }
}
