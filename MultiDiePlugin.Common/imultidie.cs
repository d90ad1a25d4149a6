using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace MultiDiePlugin.Common {
	/// <summary>
	/// A multi-die plug-in, as a host holds it.
	/// </summary>
	public interface IMultiDie {
		FrameworkElement VisualElement { get; }

		/// <summary>
		/// Die by number; null for a number that is not shown.
		/// </summary>
		IDieUnit this[int dieNumber] { get; }

		event DieClickedHandler DieClicked;

		event DieDescriptionChangedHandler DieDescriptionChanged;

		bool UseLabelForDescription { get; set; }

		IList<int> GetInvalidDieIds(IList<int> ids);

		IDictionary<int, string> GetDiesDescriptions();

		void AddLegend(string text, Color color);

		void AddLegendBunch(IDictionary<string, Color> legendBunch);

		void ResetToDefault();
	}

	public delegate void DieClickedHandler(DieEventArgs e);

	public delegate void DieDescriptionChangedHandler(string newText, IDieUnit dieCntrl);
}
