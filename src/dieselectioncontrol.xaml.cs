/*
 * Arranges DieControl instances named bDie1, bDie2 and so on around a circle on a canvas and
 * exposes them through IMultiDie. The constructor places each die, gives it an external id of 100
 * plus its index and subscribes to its click, color-key and description events. Color keys are
 * reference-counted in _usedColorKeys and turned into highlight colors through the Legend, while
 * clicks and description edits are raised again as DieClicked and DieDescriptionChanged. Callers
 * may address a die by index or by external id, since the indexer reduces both modulo 100.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using MultiDiePlugin.Common;


namespace MultiDiePlugin.QuameRa.D100 {
	/// <summary>
	/// Interaction logic for DieSelectionControl.xaml
	/// </summary>
	public partial class DieSelectionControl : UserControl, IMultiDie {
		#region Constructor

		/// <summary>
		/// Reference size of the square layout; AdjustMultiDieSize scales against WIDTH.
		/// </summary>
		private const double WIDTH = 532;
		private const double HEIGHT = 532;

		public DieSelectionControl() {
			this.DataContext = this;
			this.InitializeComponent();
			// Pushes the default background to the dies before the loop below configures them.
			this.DieColor = Colors.DarkGray;

			//set default properties
			for (int i = 1; i <= DieCount; i++) {
				DieControl dieControl = this.GetDieById(i);
				dieControl.DieLabelColor = new SolidColorBrush(Colors.Black);
				// Die 9 is not placed here and keeps the position its XAML gives it.
				if (i != 9) {
					Canvas.SetTop(dieControl, this.GetYCoord(i));
					Canvas.SetLeft(dieControl, this.GetXCoord(i));
				}

				// External ids start at 101, the range GetInvalidDieIds accepts.
				dieControl.DieId = i + 100;
				dieControl.PreviewMouseLeftButtonDown += Die_PreviewMouseLeftButtonDown;

				dieControl.DieColorKeyChanged += DieColorKeyChanged;
				dieControl.DieDescriptionChanged += Die_DescriptionChanged;
			}

			Legend = new Legend();
		}


		#endregion

		#region Public members

		/// <summary>
		/// Sets/Gets number of dies to be displayed
		/// </summary>
		public static readonly DependencyProperty DieCountProperty =
			DependencyProperty.RegisterAttached("DieCount", typeof(int), typeof(DieSelectionControl), new PropertyMetadata(9));

		public int DieCount {
			get => (int)GetValue(DieCountProperty);
			set {
				SetValue(DieCountProperty, value);
                // Rebuilds the container's children so only dies 1 to the new count are shown.
                UpdateDieLayout();
			}
		}

		public static readonly DependencyProperty MultiDieBackgroundProperty =
			DependencyProperty.RegisterAttached("MultiDieBackground", typeof(Brush), typeof(DieSelectionControl), new PropertyMetadata(new SolidColorBrush(Colors.LightGray)));

        public Brush MultiDieBackground
        {
            get => (Brush)GetValue(MultiDieBackgroundProperty);
            set => SetValue(MultiDieBackgroundProperty, value);
        }

        public static readonly DependencyProperty MultiDieBorderColorProperty =
            DependencyProperty.RegisterAttached("MultiDieBorderColor", typeof(Brush), typeof(DieSelectionControl), new PropertyMetadata(new SolidColorBrush(Colors.Black)));

        public Brush MultiDieBorderColor
        {
            get => (Brush)GetValue(MultiDieBorderColorProperty);
            set => SetValue(MultiDieBorderColorProperty, value);
        }

        public static readonly DependencyProperty DieColorProperty =
            DependencyProperty.RegisterAttached("DieColor", typeof(Color), typeof(DieSelectionControl));

        public Color DieColor
        {
            get => (Color)GetValue(DieColorProperty);
            set
            {
                SetValue(DieColorProperty, value);

                // A die shows this color only while it has no highlight.
                for (int i = 1; i <= this.DieCount; i++)
                {
                    DieControl dieControl = this.GetDieById(i);
                    dieControl.DieBackground = value;
                }
            }
        }

        public double DieRadius
        {
            // Derived from the ButtonDiameter resource; setting a radius of 20 stores a diameter
            // of 40.
            get => (double)this.Resources[@"ButtonDiameter"] / 2;
            set => this.Resources[@"ButtonDiameter"] = value * 2;
        }

		public event DieClickedHandler DieClicked;

		public event DieDescriptionChangedHandler DieDescriptionChanged;

		public IDieUnit this[int dieNumber] {
			get {
				// Both 3 and 103 map to die 3; a result outside 1..DieCount after the modulo
				// returns null.
				int dieId = dieNumber % 100;
				if (dieId < 1 || dieId > this.DieCount)
					return null;
				return this.GetDieById(dieId) ;
			}
		} 

		public IDictionary<int, string> GetDiesDescriptions() {
			Dictionary<int, string> lReturnDescription = new Dictionary<int,string>();
			// Keys are the indexes 1..DieCount, not the 101-based ids.
			for(int i = 1; i <= DieCount; i++) {
				DieControl die = this.GetDieById(i);
				lReturnDescription.Add(i, die.Description);
			}


			return lReturnDescription;
		}

		#endregion



		#region Private members

		/// <summary>
		/// Function returns instance of DieControl based on control ID
		/// </summary>
		/// <param name="id">Control ID</param>
		/// <returns>Instance of DieControl</returns>
		private DieControl GetDieById(int id) {
			// Returns null when no element of that name is found.
			return this.FindName("bDie" + id) as DieControl;
		}

		private void UpdateDieLayout()
        {
			this.dieContainer.Children.Clear();
			// Dies keep the Canvas position the constructor gave them.
			for (int i = 1; i <= this.DieCount; i++) {
				this.dieContainer.Children.Add(this.GetDieById(i));
			}
        }

		#endregion

		#region Legend 

		private Legend Legend { get; set; }

		public void AddLegendBunch(IDictionary<string, Color> legendBunch) {
			foreach(var legendEntry in legendBunch) {
				this.Legend.AddLegend(legendEntry.Key, legendEntry.Value);
			}
		}

		public void AddLegend(string text, Color color) {
			try {
				this.Legend.AddLegend(text, color);
			} catch(Exception) {
				throw;
			}
		}
		#endregion

		#region Event subscribers

		/// <summary>
		/// Layout values in canvas units: circle radius and inner margin, followed by the angle
		/// offset in degrees.
		/// </summary>
		private int Radius = 250;
		private int Border = 20;

		private double RotateAngle = 22.5;

		public void ResetToDefault() {
			// The counts are cleared first, so the ColorKey reset in each die finds no old key to
			// decrement and only clears its highlight.
			this._usedColorKeys.Clear();
			for (int i = 1; i <= this.DieCount; i++) {
				DieControl dieControl = this.GetDieById(i);
				dieControl.ResetControl();
			}
		}


		/// <summary>
		/// Maps each color key to the number of dies using it; empty keys are never stored.
		/// </summary>
		private Dictionary<string, int> _usedColorKeys = new Dictionary<string,int>();

		/// <summary>
		/// Example: two dies with key A give A→2; switching one to B leaves A→1 and B→1; clearing
		/// the last A removes that entry.
		/// </summary>
		private void DieColorKeyChanged(string oldKey, string newKey, DieControl dieCtrl) {
			if (oldKey != null && this._usedColorKeys.ContainsKey(oldKey)) {
				//decrement or remove
				if (this._usedColorKeys[oldKey] == 1) {
					this._usedColorKeys.Remove(oldKey);
				} else {
					this._usedColorKeys[oldKey]--;
				}
			}


			if (newKey != null && this._usedColorKeys.ContainsKey(newKey)) {
				this._usedColorKeys[newKey]++;
			} else if (newKey != null && newKey != string.Empty){
				this._usedColorKeys.Add(newKey, 1);
			}



			// An empty or null key means no highlight.
			if(newKey == null || newKey == string.Empty) {
				dieCtrl.HighlightColor = Colors.Transparent;
				return;
			}

			// A key missing from the legend still highlights the die, in yellow.
			Color dieColor = this.Legend.LegendPair.ContainsKey(newKey) ? this.Legend.LegendPair[newKey] : Colors.Yellow;
			dieCtrl.HighlightColor = dieColor;
		}

		protected void OnDieClicked(DieEventArgs e) {
			if (this.DieClicked != null) {
				this.DieClicked(e);
			}
		}

		private void Die_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
			var die = (sender as DieControl);
			// Only presses that land on an Ellipse inside the die count as clicks, so presses on
			// its text elements raise nothing.
			if (die != null && e.OriginalSource is System.Windows.Shapes.Ellipse) {
				this.OnDieClicked(new DieEventArgs(die.DieId, die.Label));
			}
		}

		private void Die_DescriptionChanged(string newText, IDieUnit dieCntrl) {
			if (this.DieDescriptionChanged != null) {
				this.DieDescriptionChanged(newText, dieCntrl);
			}
		}

		/// <summary>
		/// Function returns X coordinate of control with dieNumber
		/// </summary>
		/// <param name="dieNumber">Die control number for which X coordinate is determined </param>
		/// <returns></returns>
		private double GetXCoord(int dieNumber) {
			// The angle steps by 360/(DieCount-1); with DieCount 9 each step is 45°, so die 1 sits
			// at 2·45+22.5 = 112.5°. The point lies on a circle of radius Radius-DieRadius-Border
			// centered at (Radius, Radius), then shifted by DieRadius to give the die's left edge.
			return Math.Cos(((dieNumber + 1) * (360 / (double)(this.DieCount - 1)) + this.RotateAngle) / 180 * Math.PI)
				* (this.Radius - this.DieRadius - this.Border) - this.DieRadius + this.Radius;
		}

		private double GetYCoord(int dieNumber) {
			// Same angle as GetXCoord, with sine giving the die's top edge.
			return Math.Sin(((dieNumber + 1) * (360 / (double)(this.DieCount - 1)) + this.RotateAngle) / 180 * Math.PI)
				* (this.Radius - this.DieRadius - this.Border) - this.DieRadius + this.Radius;
		}



		#endregion

		private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e) {
			this.AdjustMultiDieSize(e.NewSize);
		}

		private void AdjustMultiDieSize(System.Windows.Size newSize) {
			// The smaller side decides so the square layout fits; a 266×400 control gets a scale
			// of 0.5.
			double scale = Math.Min(newSize.Height, newSize.Width) / WIDTH;

			this.multiDieContainer.LayoutTransform = new ScaleTransform(scale, scale);
		}

		#region IMultiDie Members


		public FrameworkElement VisualElement {
			get { return this; }
		}

		public IList<int> GetInvalidDieIds(IList<int> ids) {
			// Valid ids run from 101 to 100+DieCount, e.g. 101..109 with the default count of 9;
			// every other id is returned.
			return ids.Where(id => id < 100 + 1 || id > 100 + this.DieCount).ToList();
		}

		#endregion

		private bool _useLabelForDescription;

		public bool UseLabelForDescription {
			get => this._useLabelForDescription;
			set
            {
                this._useLabelForDescription = value;
				// Only dies 1..DieCount receive the setting.
				for(int i = 1; i <= this.DieCount; i++)
                {
					DieControl dieControl = GetDieById(i);
					dieControl.UseLabelForDescription = value;
                }
            }
		}
	}
}
