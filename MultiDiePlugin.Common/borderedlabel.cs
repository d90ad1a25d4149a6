/*
 * Draws a string in a TextBlock inside a black border of thickness 1, centred in its container.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace MultiDiePlugin.Common {
	/// <summary>
	/// A text inside a border.
	/// </summary>
	public class BorderedLabel : Border {
		private readonly TextBlock textBlock = new TextBlock();

		#region Constructor

		public BorderedLabel() {
			this.BorderBrush = Brushes.Black;
			this.BorderThickness = new Thickness(1);
			this.HorizontalAlignment = HorizontalAlignment.Center;
			this.VerticalAlignment = VerticalAlignment.Center;
			// The inner TextBlock is the border's only child.
			this.Child = this.textBlock;
		}

		#endregion

		/// <summary>
		/// Holds no copy of its own and reads and writes the inner TextBlock's Text directly.
		/// </summary>
		public string Text {
			get => this.textBlock.Text;
			set => this.textBlock.Text = value;
		}
	}
}
