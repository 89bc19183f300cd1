/*
 * Fills a gauge image with the engine's boost level on every physics step once Initialize gives it
 * a VehicleParent. It is marked Obsolete with the error flag set, so referencing it fails to
 * compile.
 */
using RVP;
using UnityEngine;
using UnityEngine.UI;

namespace GalroVan.HoverKing.UserInterfaces.Games
{
    [System.Obsolete("Not used anymore", true)]
    public class BoostComponent : MonoBehaviour
    {
        [SerializeField]
        private Image m_Background = null;
        [SerializeField]
        private Image m_Gauge = null;

        private VehicleParent m_Parent;

        public void Initialize(VehicleParent parent)
        {
            m_Parent = parent;
        }

        private void Start()
        {
            m_Gauge.fillAmount = 0;
        }

        void FixedUpdate()
        {
            if(null != m_Parent)
            {
                m_Gauge.fillAmount = m_Parent.engine.boost;
            }
        }
    }
}
