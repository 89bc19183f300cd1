#define MESSAGEBOXCONTENT_TEXT

using UnityEngine;
using UnityEngine.UI;

namespace GalroVan.HoverKing.UserInterfaces
{
	public class TextContent : AbstractContent
	{
#if MESSAGEBOXCONTENT_TEXT
        [SerializeField] private LocalizeText content = null;
#endif
        public override void InitalizeArgment(ContentManager.IContentArgment argment)
		{
			var textContent = argment as ContentManager.TextContentArgment;
			if (null == textContent)
				throw new UnityException("Text Content Argment is not casted.");

			if (null == content)
				throw new UnityException("Content text is not set.");

			content.SetName( textContent.Content );
		}
	}
}
