using System.IO;

using UnityEngine;
using UnityEngine.UI;

namespace GalroVan.HoverKing.Developments
{
    // JWT Scene Control
    public class JWTSceneControl : MonoBehaviour
    {

        // Response Text
        [SerializeField]
        private Text      m_ResponseArea;

        // Input Field
        [SerializeField]
        private InputField m_InputField;

        // serializer place holder text.
        [SerializeField]
        private Text       m_PlaceHolderText;
        //
        [SerializeField]
        private string CosmosAddress = "Http://192.168.0.103:45457";
        //
        private string m_Address = string.Empty;

        //
        void Start()
        {
            // Add listener Input Field for receive an event.
            m_InputField.onEndEdit.AddListener(InputFieldTextChanged);

            // Saving before editing the field writes the default address.
            m_Address = this.CosmosAddress;

            // Load Cosmos Address from a json file.
            CosmosAddress loaded = LoadCosmosAddress();
            // A missing file leaves the serialized default address.
            if (null != loaded)
            {
                // serialize ipaddress
                if (null != m_PlaceHolderText)
                {
                    // The placeholder shows the saved address, while the field's own text stays
                    // empty until the user types.
                    m_PlaceHolderText.text = loaded.Address;
                }

                // assign
                this.CosmosAddress = loaded.Address;

                //
                m_Address = this.CosmosAddress;
            }
        }

        //
        private void InputFieldTextChanged(string newText)
        {
            Debug.Log($"Input Field : {newText}");
            // onEndEdit fires when editing ends, not per keystroke, so m_Address holds the last
            // committed text.
            m_Address = newText;
        }

        // Event listenr
        public void OnClickedSaveIPAddress()
        {
            // Load Cosmos Address from a json file.
            CosmosAddress loaded = LoadCosmosAddress();
            // Reading first keeps any other fields already stored in Cosmos.json; only Address is
            // overwritten.
            if (null == loaded)
            {
                // new.
                loaded = new CosmosAddress();
            }

            // assign
            loaded.Address = m_Address;

            //
            this.CosmosAddress = m_Address;

            //
            string fname = Path.Combine(UnityEngine.Application.persistentDataPath, "Cosmos.json");
            // Make to json.
            string json = JsonUtility.ToJson(loaded);

            // Write all asted text.
            File.WriteAllText(fname, json);
        }

        //
        private CosmosAddress LoadCosmosAddress()
        {
            // This instance is only used as a default; it is replaced by the parsed result or
            // discarded when the file is absent.
            CosmosAddress loaded = new CosmosAddress();
            //
            string fname = Path.Combine(UnityEngine.Application.persistentDataPath, "Cosmos.json");

            //
            if (File.Exists(fname))
            {
                // load a json
                string json = File.ReadAllText(fname);

                // FromJson can still fail on malformed content, and the exception is not caught
                // here.
                loaded = JsonUtility.FromJson<CosmosAddress>(json);
                return loaded;
            }

            // Null means "no file yet"; callers treat it as nothing saved.
            return null;
        }

        //
        public void OnClickedJWTSceneControl()
        {
        }

        //
        public void OnClickedGetAccessToken()
        {
        }

        //
        public void OnClickedConnect()
        {
            // Only the response text is cleared; no request is sent from here.
            m_ResponseArea.text = string.Empty;
        }
    }
}
