using System.Collections.Generic;
using System.Windows.Media;

namespace MultiDiePlugin.Common {
	/// <summary>
	/// Maps colour keys to the colours dies are highlighted with.
	/// </summary>
	public class Legend {
		public Dictionary<string, Color> LegendPair { get; } = new Dictionary<string, Color>();

		/// <summary>
		/// Throws ArgumentException for a key that is already in the legend.
		/// </summary>
		public void AddLegend(string text, Color color) {
			this.LegendPair.Add(text, color);
		}
	}
}
