/*
 * Asks the backend for a service through the RestClient request helpers. The host comes from the
 * HURBBLE_ADDRESS environment variable, with a built-in default when that variable is unset.
 */
using GalroVan.HoverKing.Backends.Protocols.Cosmos;
using UnityEngine;
using UnityEngine.Networking;

namespace GalroVan.HoverKing.Backends
{
    public class HurbbleClient : RestClient
    {
        [HideInInspector] public bool IsDevelpoment = false;

        protected override string GetDestination()
        {
            return System.Environment.GetEnvironmentVariable("HURBBLE_ADDRESS") ?? "https://racing-backend.example";
        }

        public void GetService(eServiceCode serviceCode, DoResponse onDoRespone, bool bDevelopment)
        {
            string parameters = "ServiceCode=" + serviceCode.ToString();

            if (bDevelopment)
            {
                // Adds development=True, which is the bool's string form, as a second query
                // parameter. Both branches then GET /api/service with the built parameters.
                parameters += "&development=" + bDevelopment;
                
                RequestGet("/api/service", parameters, onDoRespone);
            }
            else
            {
                RequestGet("/api/service", parameters, onDoRespone);
            }
        }
    }
}
