/*
 * Demo window that fills the multi-die control with two legend colors and sample keys and opens an
 * empty window titled with the die number on each die click.
 */
using System.Windows;

using MultiDiePlugin.Common;

namespace MultiDiePlugin.QuameRa.D100 {
	/// <summary>
	/// Interaction logic for Window1.xaml
	/// </summary>
	public partial class Window1 : Window {
		#region Constructor

		public Window1() {
			InitializeComponent();
			this.bscMultiDie.DieClicked += bscMultiDie_DieClicked;

			this.bscMultiDie.AddLegend("Krone", System.Windows.Media.Colors.Honeydew);
			this.bscMultiDie.AddLegend("Pontic", System.Windows.Media.Colors.HotPink);

			// Dies 1 and 3 share Krone, whose count reaches 2; both show Honeydew, while die 2
			// shows HotPink.
			this.bscMultiDie[1].ColorKey = "Krone";
			this.bscMultiDie[1].Description = "Patinet 1";

			this.bscMultiDie[3].ColorKey = "Krone";
			this.bscMultiDie[2].ColorKey = "Pontic";
		}

		#endregion

		private void bscMultiDie_DieClicked(DieEventArgs e) {
			var lWin = new Window() { Title = ("Die " + e.DieNumber.ToString()) };
			lWin.Show();
		}

		private void Button_Click(object sender, RoutedEventArgs e) {

		}
	}
}
