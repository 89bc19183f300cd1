/*
 * Content box with no title. Initalize builds the pages and uses the fixed confirm key
 * "STR_CONFIRM", and OnStarted enables the confirm button after the base start-up.
 */
using System.Collections.Generic;

namespace GalroVan.HoverKing.UserInterfaces
{
	public class MessageBoxContentWithText : MessageBoxContent
	{
        protected override void OnStarted()
		{
			base.OnStarted();

			ActivateConfirm(true);
		}

		public void Initalize(List<ContentManager.IContentArgment> argments, OnDoItClickedConfirm onClickedConfirm)
		{
			SetActivate(argments);
			SetActivate("STR_CONFIRM", onClickedConfirm, 1.0f);
		}
	}
}
