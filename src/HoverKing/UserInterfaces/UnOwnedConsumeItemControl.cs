namespace GalroVan.HoverKing.UserInterfaces
{
    /// <summary>
    /// Item bar for the items picked up from item boxes during a race; counts add up on their slot.
    /// </summary>
    public class UnOwnedConsumeItemControl : AbstractConsumeItemControl
    {
        public delegate void OnClickedOwnedConsumeItem(int ordered, int consumeItemId);

        OnClickedOwnedConsumeItem m_OnDoItClicked = null;

        public void Register(OnClickedOwnedConsumeItem onClicked)
        {
            if (onClicked != null)
            {
                m_OnDoItClicked = onClicked;
            }
        }

        protected override void OnClickedConsumeItem(int ordered, int consumeItemId)
        {
            m_OnDoItClicked?.Invoke(ordered, consumeItemId);
        }

        protected override bool IsOwned()
        {
            return false;
        }
    }
}
