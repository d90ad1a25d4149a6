using System;

namespace MultiDiePlugin.Common {
	/// <summary>
	/// Tells which die was clicked.
	/// </summary>
	public class DieEventArgs : EventArgs {
		#region Constructor

		public DieEventArgs(int dieNumber, string label) {
			this.DieNumber = dieNumber;
			this.Label = label;
		}

		#endregion

		/// <summary>
		/// Id of the die, e.g. 103 for die 3.
		/// </summary>
		public int DieNumber { get; }

		public string Label { get; }
	}
}
