namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
	/// <summary>
	/// Datenstruktur mit drei Komponenten. Die Struktur hat einen speziellen Namen
	/// erhalten, um die Eindeutigkeit beim Zugriff mit Reflection zu garantieren.
	/// </summary>
	public struct DMEIJK
	{
		/// <summary>
		/// Die i-Komponente.
		/// </summary>
		public double i;
		/// <summary>
		/// Die j-Komponente.
		/// </summary>
		public double j;
		/// <summary>
		/// Die k-Komponente.
		/// </summary>
		public double k;

		/// <summary>
		/// Erzeugt eine Instanz.
		/// </summary>
		/// <param name="i">Die i-Komponente.</param>
		/// <param name="j">Die j-Komponente.</param>
		/// <param name="k">Die k-Komponente.</param>
		public DMEIJK(double i, double j, double k)
		{
			// No normalisation is done; the three values are stored exactly as given.
			this.i = i;
			this.j = j;
			this.k = k;
		}
	}
}
