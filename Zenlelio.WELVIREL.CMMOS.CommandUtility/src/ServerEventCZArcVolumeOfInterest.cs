using System;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
	/// <summary>
	/// Describes an arc-shaped volume of interest as a centre point, two direction vectors, and
	/// extents, plus an XML settings string.
	/// </summary>
	public class ServerEventCZArcVolumeOfInterest : ServerEvent
	{
		/// <summary>
		/// guid of the generated voi element
		/// </summary>
		private string guid;
		/// <summary>
		/// x center coordinates
		/// </summary>
		private double x;
		/// <summary>
		/// y center coordinates
		/// </summary>
		private double y;
		/// <summary>
		/// z center coordinates
		/// </summary>
		private double z;
		/// <summary>
		/// x vector of the normal of the direction of the circle
		/// </summary>
		private double i;
		/// <summary>
		/// y vector of the normal of the direction of the circle
		/// </summary>
		private double j;
		/// <summary>
		/// z vector of the normal of the direction of the circle
		/// </summary>
		private double k;
		/// <summary>
		/// x vector of the normal of the direction of the cylinder
		/// </summary>
		private double l;
		/// <summary>
		/// y vector of the normal of the direction of the cylinder
		/// </summary>
		private double m;
		/// <summary>
		/// z vector of the normal of the direction of the cylinder
		/// </summary>
		private double n;
		/// <summary>
		/// Radius of the cylinder
		/// </summary>
		private double r;
		/// <summary>
		/// Arc angle in radian
		/// </summary>
		private double a;
		/// <summary>
		/// Thickness of the arc (WC)
		/// </summary>
		private double w;
		/// <summary>
		/// Inner to Outer Extension (same as Start Angle is in CC)
		/// </summary>
		private double si;
		/// <summary>
		/// Angle Extension (same as Angular Extension in CC)
		/// </summary>
		private double sa;
		/// <summary>
		/// Angle Offset (same as Radial Extension in CC)
		/// </summary>
		private double or;
		/// <summary>
		/// Axial Extension Plus
		/// </summary>
		private double h1;
		/// <summary>
		/// Axial Extension Minus
		/// </summary>
		private double h2;
		/// <summary>
		/// Orientation of WC see XSD file
		/// </summary>
		private string t;
		/// <summary>
		/// Thickness Angle
		/// </summary>
		private double tn;
		/// <summary>
		/// VOI settings XML string
		/// </summary>
		private string xmlSettingsString;

		/// <summary>
		/// Parameters are stored unchanged; no range or normalisation check is made, so vectors and
		/// angles reach the client exactly as given.
		/// </summary>
		public ServerEventCZArcVolumeOfInterest(string guid, double x, double y, double z,
							double i, double j, double k,
							double l, double m, double n,
							double r, double a, double w,
							double si, double sa, double or,
							double h1, double h2, string t, double tn,
							string xmlSettingsString,
							bool isUserEnabledAtEvent, bool reportToDME)
						: base("CZArcVolumeOfInterest", false, true, isUserEnabledAtEvent, reportToDME)
		{
			this.guid = guid;
			this.x = x;
			this.y = y;
			this.z = z;
			this.i = i;
			this.j = j;
			this.k = k;
			this.l = l;
			this.m = m;
			this.n = n;
			this.r = r;
			this.a = a;
			this.w = w;
			this.si = si;
			this.sa = sa;
			this.or = or;
			this.h1 = h1;
			this.h2 = h2;
			this.t = t;
			this.tn = tn;
			this.xmlSettingsString = xmlSettingsString;
		}


		/// <summary>
		/// The client reads the values by position, so this order of 21 entries is the wire layout:
		/// guid, centre x y z, circle normal i j k, cylinder axis l m n, then r, a, w, si, sa, or,
		/// h1, h2, t, tn, and the settings last.
		/// </summary>
		protected override DMEInterface.JobResponse CreateResponse(IJobExecutionInformationStorage informationStorage)
		{
			// The array size must match the number of assignments below; a slot left unassigned
			// would be sent as null.
			var p = new DMEInterface.InfoValue[21];
			p[0] = new DMEInterface.InfoValue(guid);
			p[1] = new DMEInterface.InfoValue(x);
			p[2] = new DMEInterface.InfoValue(y);
			p[3] = new DMEInterface.InfoValue(z);
			p[4] = new DMEInterface.InfoValue(i);
			p[5] = new DMEInterface.InfoValue(j);
			p[6] = new DMEInterface.InfoValue(k);
			p[7] = new DMEInterface.InfoValue(l);
			p[8] = new DMEInterface.InfoValue(m);
			p[9] = new DMEInterface.InfoValue(n);
			p[10] = new DMEInterface.InfoValue(r);
			p[11] = new DMEInterface.InfoValue(a);
			p[12] = new DMEInterface.InfoValue(w);
			p[13] = new DMEInterface.InfoValue(si);
			p[14] = new DMEInterface.InfoValue(sa);
			p[15] = new DMEInterface.InfoValue(or);
			p[16] = new DMEInterface.InfoValue(h1);
			p[17] = new DMEInterface.InfoValue(h2);
			p[18] = new DMEInterface.InfoValue(t);
			p[19] = new DMEInterface.InfoValue(tn);
			// Only the XML settings go through XMLStringConverter before sending; the plain field
			// keeps the raw XML for the property getter.
			p[20] = new DMEInterface.InfoValue(XMLStringConverter.EncodeFromXmlString(xmlSettingsString));

			return new DMEInterface.JobResponseEventInfoValues(DMEInterface.JobTag.CreateErrorTag(), Name, p);
		}

		public string Guid => this.guid;
		public double X => this.x;
		public double Y => this.y;
		public double Z => this.z;
		public double I => this.i;
		public double J => this.j;
		public double K => this.k;
		public double L => this.l;
		public double M => this.m;
		public double N => this.n;
		public double R => this.r;
		public double A => this.a;
		/// <summary>
		/// Thickness
		/// </summary>
		public double W => this.w;
		/// <summary>
		/// Inner to Outer Extension (same as Start Angle is in CC)
		/// </summary>
		public double SI => this.si;
		/// <summary>
		/// Angle Extension (same as Angular Extension in CC)
		/// </summary>
		public double SA => this.sa;
		/// <summary>
		/// Angle Offset (same as Radial Extension in CC)
		/// </summary>
		public double OR => this.or;
		/// <summary>
		/// Axial Extension Plus
		/// </summary>
		public double H1 => this.h1;
		/// <summary>
		/// Axial Extension Minus
		/// </summary>
		public double H2 => this.h2;
		/// <summary>
		/// Orientation of WC see XSD file
		/// </summary>
		public string T => this.t;
		/// <summary>
		/// Thickness Angle
		/// </summary>
		public double TN => this.tn;
		public string XmlSettingsString => this.xmlSettingsString;
	}
}
