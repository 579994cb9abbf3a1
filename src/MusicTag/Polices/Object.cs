/*
 * Provides a ComboBox that draws its own items, each made of optional leading images followed by a
 * text label. The constructor switches the control to fixed-height owner drawing and hooks
 * RegisterObject to DrawItem, which then runs for each item drawn. Items hold a label and a second
 * string; ItemError adds one image and ParamConfigurationEntry an ArrayList of images, painted
 * left to right before the label. The brush used to fill the selected row is kept in a single
 * field that RestartObject returns and InterruptObject replaces.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
namespace MusicTag.Polices
{
	internal class Object : ComboBox
	{
		/// <summary>
		/// Fill brush for selected rows, read on every DrawItem, so a replacement brush shows at
		/// the next repaint.
		/// </summary>
		private Brush reponse;
		public Object() : base()
		{
			// Valeurs par défaut
			reponse = SystemBrushes.Highlight;
			this.DrawMode = DrawMode.OwnerDrawFixed;
			// Without OwnerDrawFixed the DrawItem event is not raised and the images would never
			// be painted.
			this.DrawItem += new DrawItemEventHandler(RegisterObject);
		}
		public Brush RestartObject()
		{
			return reponse;
		}
		public void InterruptObject(Brush key)
		{
			reponse = key;
		}
		private void RegisterObject(object sender, DrawItemEventArgs e)
		{
			// Si l'index est de -1, il n'y a rien à dessiner
			if (e.Index == -1)
			{
				return;
			}
			// Via les EventArgs, efface l'arrière plan
			e.DrawBackground();
			// Si l'élément est sélectionné, écrasez le texte en le redessinant avec la bonne couleur
			if ((e.State & DrawItemState.Selected) != 0)
			{
				// Runs after DrawBackground, so the selected row is painted with the configured
				// brush over the default highlight.
				e.Graphics.FillRectangle(reponse, e.Bounds);
			}
			// Récupérer l'instance de l'élément InterpreterError
			Object.InterpreterError element = (Object.InterpreterError) this.Items[e.Index];
			// Récupérer la zone de dessin de l'élément
			Rectangle bounds = e.Bounds;
			int x = bounds.X + 2; // Position des éléments en X
			int y;
			// GetType is compared exactly, so a class derived from ItemError or
			// ParamConfigurationEntry gets its text drawn but no images.
			if (element.GetType() == typeof (Object.ItemError)) {
				Object.ItemError imageItem = (Object.ItemError) element;
				// Si c'est un élément avec image, on travaille avec son image
				if (imageItem.ManageIssuer() != null) {
					Image image = imageItem.ManageIssuer();
					// Centres the image vertically: bounds at Y 20 with height 18 and a 16-pixel
					// image give y = 20 + 9 - 8 + 1 = 22.
					y = bounds.Y + bounds.Height / 2 - image.Height / 2 + 1; // Position des éléments en Y
					e.Graphics.DrawImage(image, x, y, image.Width, image.Height);
					// Moves the text start past the image, leaving a 2-pixel gap.
					x += image.Width + 2;
				}
			} else if (element.GetType() == typeof (Object.ParamConfigurationEntry)) {
				Object.ParamConfigurationEntry tagItem = (Object.ParamConfigurationEntry) element;
				// Si c'est un tag, on récupère la collection d'images des tags
				if (tagItem.CountIssuer() != null) {
					// Each list entry is cast to Image, and images are laid out in list order,
					// each followed by a 2-pixel gap; a null list draws none.
					for (int i = 0; i < tagItem.CountIssuer().Count; i++) {
						Image image = (Image) tagItem.CountIssuer()[i];
						int imageY = bounds.Y + bounds.Height / 2 - image.Height / 2 + 1;
						e.Graphics.DrawImage(image, x, imageY, image.Width, image.Height);
						x += image.Width + 2;
					}
				}
			}
			// Centres the text on the font height, starting at the x reached after any images.
			y = bounds.Y + bounds.Height / 2 - e.Font.Height / 2;
			// Dessinez le texte de l'élément
			e.Graphics.DrawString(element.QueryIssuer(), e.Font, new SolidBrush(e.ForeColor), (float) x, (float) y);
			// Si le focus, redessinez le rectangle
			e.DrawFocusRectangle();
		}
		public class InterpreterError
		{
			private string m_ClassError;
			/// <summary>
			/// Second string kept next to the label; it is set and returned through PublishIssuer
			/// and MapIssuer.
			/// </summary>
			private string m_ParameterError;
			public InterpreterError() : base()
			{
				m_ClassError = "";
				m_ParameterError = "";
			}
			public InterpreterError(string spec)
			{
				m_ClassError = spec;
				m_ParameterError = "";
			}
			public string QueryIssuer()
			{
				return m_ClassError;
			}
			public void SetIssuer(string reference)
			{
				m_ClassError = reference;
			}
			public string MapIssuer()
			{
				return m_ParameterError;
			}
			public void PublishIssuer(string info)
			{
				m_ParameterError = info;
			}
			public override string ToString()
			{
				// Returns the label, so anything that shows items through ToString shows the same
				// text the owner draw paints.
				return m_ClassError;
			}
		}
		public class ItemError : Polices.Object.InterpreterError
		{
			/// <summary>
			/// Single image drawn before the label; null means text only.
			/// </summary>
			private Image eventError;
			public ItemError() : base()
			{
			}
			public ItemError(string value) : base()
			{
				SetIssuer(value);
			}
			public ItemError(Image reference) : base()
			{
				eventError = reference;
			}
			public ItemError(string asset, Image result) : base()
			{
				SetIssuer(asset);
				eventError = result;
			}
			public ItemError(Image info, string token) : base()
			{
				eventError = info;
				PublishIssuer(token);
			}
			public ItemError(string text, Image image, string @field) : base()
			{
				SetIssuer(text);
				eventError = image;
				PublishIssuer(@field);
			}
			public Image ManageIssuer()
			{
				return eventError;
			}
			public void PopIssuer(Image item)
			{
				eventError = item;
			}
		}
		public class ParamConfigurationEntry : Polices.Object.InterpreterError
		{
			/// <summary>
			/// Images drawn in order before the label; null means text only.
			/// </summary>
			private ArrayList regError;
			public ParamConfigurationEntry() : base()
			{
			}
			public ParamConfigurationEntry(string param) : base()
			{
				SetIssuer(param);
			}
			public ParamConfigurationEntry(ArrayList value) : base()
			{
				regError = value;
			}
			public ParamConfigurationEntry(string ident, ArrayList b) : base()
			{
				SetIssuer(ident);
				regError = b;
			}
			public ParamConfigurationEntry(ArrayList instance, string result) : base()
			{
				regError = instance;
				PublishIssuer(result);
			}
			public ParamConfigurationEntry(string spec, ArrayList reg, string @field) : base()
			{
				SetIssuer(spec);
				regError = reg;
				PublishIssuer(@field);
			}
			public ArrayList CountIssuer()
			{
				return regError;
			}
			public void ViewIssuer(ArrayList last)
			{
				regError = last;
			}
		}
	}
}
