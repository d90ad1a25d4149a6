/*
 * Provides one die in the multi-die view as a WPF user control whose dependency properties supply
 * brushes, label, description and size to its XAML through a DataContext set to itself. The fill
 * comes from two inputs, DieBackground and HighlightColor, which UpdateDieColor merges into the
 * DieColor brush. Changes to ColorKey and edits in the description text box are reported through
 * two internal events, so the owning selection control can count keys and forward descriptions.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using MultiDiePlugin.Common;

namespace MultiDiePlugin.QuameRa.D100 {
	/// <summary>
	/// Interaction logic for DieControl.xaml
	/// </summary>
	public partial class DieControl : UserControl, IDieUnit {

		/// <summary>
		/// Default diameter in device-independent units; DieCenter defaults to half of it, 50.
		/// </summary>
		private const double diam = 100d;

		private string _colorKey;

		#region Constructor

		public DieControl() {
			// DataContext is set before InitializeComponent so the XAML bindings resolve against
			// this control's own properties.
			this.DataContext = this;
			this.InitializeComponent();
			// Starts with the description text box shown and the bordered label collapsed.
			this.UseLabelForDescription = false;
		}

		#endregion

		internal event DieColorKeyChangedHandler DieColorKeyChanged;
		internal event DieDescriptionChangedHandler DieDescriptionChanged;

		#region Dependency properties

		public static readonly DependencyProperty DieColorProperty =
			DependencyProperty.RegisterAttached("DieColor", typeof(Brush), typeof(DieControl), new PropertyMetadata(new SolidColorBrush(Colors.DarkGray)));

		public Brush DieColor {
			get => (Brush)GetValue(DieColorProperty);
			set => SetValue(DieColorProperty, value);
		}

		public static readonly DependencyProperty DieLabelColorProperty =
			DependencyProperty.RegisterAttached("DieLabelColor", typeof(Brush), typeof(DieControl), new PropertyMetadata(new SolidColorBrush(Colors.White)));

		public Brush DieLabelColor {
			get => (Brush)GetValue(DieLabelColorProperty);
			set => SetValue(DieLabelColorProperty, value);
		}

		public static readonly DependencyProperty LabelProperty =
			DependencyProperty.RegisterAttached("Label", typeof(string), typeof(DieControl), new PropertyMetadata(""));

		public string Label {
			get => (string)GetValue(LabelProperty);
			set => SetValue(LabelProperty, value);
		}

		public static readonly DependencyProperty DieDescriptionProperty =
			DependencyProperty.RegisterAttached("Description", typeof(string), typeof(DieControl), new PropertyMetadata(""));

		public string Description {
			get => (string)GetValue(DieDescriptionProperty);
			set {
				SetValue(DieDescriptionProperty, value);
				// The text is also copied into borderedLabel, which is the view shown when
				// UseLabelForDescription is true.
				this.borderedLabel.Text = value;
			}
		}

		public static readonly DependencyProperty DieDiameterProperty =
			DependencyProperty.RegisterAttached("DieDiameter", typeof(double), typeof(DieControl), new PropertyMetadata(DieControl.diam));

		public double DieDiameter {
			get => (double)GetValue(DieDiameterProperty);
            set
            {
                SetValue(DieDiameterProperty, value);
                // Keeps DieCenter at half the diameter, e.g. 80 gives a center of 40.
                DieCenter = value / 2;
            }
        }

		public static readonly DependencyProperty DieCenterProperty =
			DependencyProperty.RegisterAttached("DieCenter", typeof(double), typeof(DieControl), new PropertyMetadata(DieControl.diam / 2));

		public double DieCenter {
			get => (double)GetValue(DieCenterProperty);
			protected set => SetValue(DieCenterProperty, value);
		}

		public int DieId {
			get;
			internal set;
		}

		[Description("Specifies color key with which tooth image is colored")]
		public string ColorKey {
			get => _colorKey;
			set {
				// The event is raised before the field changes, so handlers receive the previous
				// key as oldKey; the new key then decides whether tbKey shows it or collapses for
				// null or empty.
				this.OnDieColorKeyChanged(this._colorKey, value);
				this._colorKey = value;

				if (!string.IsNullOrEmpty(this._colorKey)) {
					this.tbKey.Text = this._colorKey;
					this.tbKey.Visibility = Visibility.Visible;
				} else {
					this.tbKey.Text = "";
					this.tbKey.Visibility = Visibility.Collapsed;
				}
			}
		}

		/// <summary>
		/// Transparent stands for no highlight.
		/// </summary>
		private Color _highlightColor = Colors.Transparent; 

		public Color HighlightColor { 
			
			get => _highlightColor;
			set { 
				_highlightColor = value; 
				UpdateDieColor(); 
			} 
		}

		/// <summary>
		/// Builds a new brush on each call: a set highlight wins, otherwise the plain background
		/// shows.
		/// </summary>
		private void UpdateDieColor() {
			if(HighlightColor == Colors.Transparent) {
				DieColor = new SolidColorBrush( DieBackground);
			} else {
				DieColor = new SolidColorBrush(HighlightColor);
			}
		}

		private Color _dieBackground = Colors.LightGray;

		public Color DieBackground {
			get => _dieBackground;
			set { 
				_dieBackground = value;
				UpdateDieColor();
			} 
		}


		protected void OnDieColorKeyChanged(string oldKey, string newKey) {
			DieColorKeyChanged?.Invoke(oldKey, newKey, this);
		}

		#endregion

		#region Event subscribers

		internal void ResetControl() {
			// Clearing ColorKey raises DieColorKeyChanged with an empty new key, so the owner
			// removes the highlight.
			this.ColorKey = "";

			// The handler is detached while Description is cleared, so a text change in
			// tbDieDescription during the reset raises no DieDescriptionChanged.
			this.tbDieDescription.TextChanged -= tbDieDescription_TextChanged;
			this.Description = "";
			this.tbDieDescription.TextChanged += tbDieDescription_TextChanged;

			this.ToolTip = null;
		}

		private bool _useLabelForDescription;

		/// <summary>
		/// Forwards the text box content, not the Description property, with this control as the
		/// die.
		/// </summary>
		private void tbDieDescription_TextChanged(object sender, TextChangedEventArgs e) {
			DieDescriptionChanged?.Invoke(this.tbDieDescription.Text, this);
		}

		public bool UseLabelForDescription {
			get => _useLabelForDescription;
			set
            {
				this._useLabelForDescription = value;
				// Exactly one of the two description views is visible at a time.
				this.textBlockDescriptionContainer.Visibility = value ? Visibility.Collapsed : Visibility.Visible;
				this.borderedLabel.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
			}
		}

		#endregion

		/// <summary>
		/// Routes the interface's ToolTip to the control's own ToolTip property.
		/// </summary>
		object IDieUnit.ToolTip { get => this.ToolTip; set => this.ToolTip = value; }
	}

	internal delegate void DieColorKeyChangedHandler(string oldKey, string newKey, DieControl dieCtrl);
}
