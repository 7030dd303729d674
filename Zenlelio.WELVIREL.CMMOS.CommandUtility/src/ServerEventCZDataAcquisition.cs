/*
 * Data acquisition event that carries a type string, a VOI settings XML string and a list of
 * points, each with nine doubles held in the parallel arrays x through n. One constructor takes
 * the nine arrays and requires them to have equal lengths; the other splits one flat array into
 * rows of nine. CreateResponse writes the type, the encoded settings, and then the nine values of
 * each point in order, so the response rebuilds the flat layout the second constructor reads.
 */
using System;
using System.Collections.Generic;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
	public class ServerEventCZDataAcquisition : ServerEvent
	{
		private string type;
		private string xmlSettingsString;

		private int count;
		private double[] x, y, z, i, j, k, l, m, n;

		public ServerEventCZDataAcquisition(string type, string xmlSettingsString,
				double[] x, double[] y, double[] z,
				double[] i, double[] j, double[] k,
				double[] l, double[] m, double[] n,
				bool isUserEnabledAtEvent, bool reportToDME)
					: base("CZDataAcquisition", false, true, isUserEnabledAtEvent, reportToDME)
		{
			// The length of x sets count, and every other array is checked against it, so a
			// mismatch throws before any field is assigned.
			count = x.Length;
			CheckLength(y, count);
			CheckLength(z, count);
			CheckLength(i, count);
			CheckLength(j, count);
			CheckLength(k, count);
			CheckLength(l, count);
			CheckLength(m, count);
			CheckLength(n, count);

			this.type = type;
			this.xmlSettingsString = xmlSettingsString;
			this.x = x;
			this.y = y;
			this.z = z;
			this.i = i;
			this.j = j;
			this.k = k;
			this.l = l;
			this.m = m;
			this.n = n;
		}

		public ServerEventCZDataAcquisition(string type, 
				string xmlSettingsString,
				double[] values, 
				bool isUserEnabledAtEvent, 
				bool reportToDME)
					: base("CZDataAcquisition", false, true, isUserEnabledAtEvent, reportToDME)
		{
			this.type = type;
			this.xmlSettingsString = xmlSettingsString;
			// Integer division drops a trailing incomplete row: 20 values give count 2, and the
			// last 2 values are ignored. Fewer than 9 values give count 0 and empty arrays.
			count = values.Length / 9;
			x = new double[count];
			y = new double[count];
			z = new double[count];
			i = new double[count];
			j = new double[count];
			k = new double[count];
			l = new double[count];
			m = new double[count];
			n = new double[count];

			// index walks the flat array while iIndex names the point, so point p reads values[9p]
			// to values[9p+8] in the order x, y, z, i, j, k, l, m, n.
			int index = 0;
			for (int iIndex = 0; iIndex < count; iIndex++)
			{
				this.x[iIndex] = values[index++];
				this.y[iIndex] = values[index++];
				this.z[iIndex] = values[index++];
				this.i[iIndex] = values[index++];
				this.j[iIndex] = values[index++];
				this.k[iIndex] = values[index++];
				this.l[iIndex] = values[index++];
				this.m[iIndex] = values[index++];
				this.n[iIndex] = values[index++];
			}

		}

		protected override DMEInterface.JobResponse CreateResponse(IJobExecutionInformationStorage informationStorage)
		{
			List<DMEInterface.InfoValue> p = new List<DMEInterface.InfoValue>();

			// store type and setting
			p.Add(new DMEInterface.InfoValue(type));
			p.Add(new DMEInterface.InfoValue(XMLStringConverter.EncodeFromXmlString(xmlSettingsString)));

			// With count 0, the response holds only the type and settings values.
			for (int iIndex = 0; iIndex < count; iIndex++)
			{
				p.Add(new DMEInterface.InfoValue(this.x[iIndex]));
				p.Add(new DMEInterface.InfoValue(this.y[iIndex]));
				p.Add(new DMEInterface.InfoValue(this.z[iIndex]));
				p.Add(new DMEInterface.InfoValue(this.i[iIndex]));
				p.Add(new DMEInterface.InfoValue(this.j[iIndex]));
				p.Add(new DMEInterface.InfoValue(this.k[iIndex]));
				p.Add(new DMEInterface.InfoValue(this.l[iIndex]));
				p.Add(new DMEInterface.InfoValue(this.m[iIndex]));
				p.Add(new DMEInterface.InfoValue(this.n[iIndex]));
			}

			return new DMEInterface.JobResponseEventInfoValues(DMEInterface.JobTag.CreateErrorTag(), Name, p.ToArray());
		}

		/// <summary>
		/// Compares one array's length to count and throws when they differ; because it reads
		/// arr.Length, a null array also fails here.
		/// </summary>
		private void CheckLength(double[] arr, int count)
		{
			if (arr.Length != count)
			{
				throw new ArgumentNullException("The double arrays have different lengths");
			}
		}

		public string Type => this.type;
		public string XmlSettingsString => this.xmlSettingsString;
		public int Count => this.count;
		public double[] X => this.x;
		public double[] Y => this.y;
		public double[] Z => this.z;
		public double[] I => this.i;
		public double[] J => this.j;
		public double[] K => this.k;
		public double[] L => this.l;
		public double[] M => this.m;
		public double[] N => this.n;
	}
}
