using System;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
	/// <summary>
	/// Describes a line-shaped volume of interest: centre, circle normal, cylinder axis, width,
	/// left and right lengths, axial shift, heights, orientation and thickness angle.
	/// </summary>
	public class ServerEventCZLineVolumeOfInterest : ServerEvent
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
		/// Width of the line
		/// </summary>
		private double w;
		/// <summary>
		/// Length in left direction in milimeters
		/// </summary>
		private double sl;
		/// <summary>
		/// Length in right direction in milimeters
		/// </summary>
		private double sr;
		/// <summary>
		/// Shift in cylinder axis direction in milimeters
		/// </summary>
		private double or;
		/// <summary>
		/// Height in up direction in milimeters
		/// </summary>
		private double h1;
		/// <summary>
		/// Height in down direction in milimeters
		/// </summary>
		private double h2;
		/// <summary>
		/// Orientation of the lines width
		/// </summary>
		private string t;
		/// <summary>
		/// Thickness angle
		/// </summary>
		private double tn;
		/// <summary>
		/// VOI settings XML string
		/// </summary>
		private string xmlSettingsString;


		/// <summary>
		/// The fields are stored exactly as passed; units follow the field comments, and no
		/// validation is done.
		/// </summary>
		public ServerEventCZLineVolumeOfInterest(string guid, double x, double y, double z,
							double i, double j, double k,
							double l, double m, double n,
							double w, double sl, double sr, double or,
							double h1, double h2, string t, double tn,
							string xmlSettingsString,
							bool isUserEnabledAtEvent, bool reportToDME)
						: base("CZLineVolumeOfInterest", false, true, isUserEnabledAtEvent, reportToDME)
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
			this.w = w;
			this.sl = sl;
			this.sr = sr;
			this.or = or;
			this.h1 = h1;
			this.h2 = h2;
			this.t = t;
			this.tn = tn;
			this.xmlSettingsString = xmlSettingsString;
		}


		/// <summary>
		/// The client reads these 19 values by position: guid, x y z, i j k, l m n, w, sl, sr, or,
		/// h1, h2, t, tn, and the encoded settings last. Reordering them changes what the client
		/// reads.
		/// </summary>
		protected override DMEInterface.JobResponse CreateResponse(IJobExecutionInformationStorage informationStorage)
		{
			// The size must stay equal to the number of assigned slots, or a trailing null is
			// sent.
			var p = new DMEInterface.InfoValue[19];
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
			p[10] = new DMEInterface.InfoValue(w);
			p[11] = new DMEInterface.InfoValue(sl);
			p[12] = new DMEInterface.InfoValue(sr);
			p[13] = new DMEInterface.InfoValue(or);
			p[14] = new DMEInterface.InfoValue(h1);
			p[15] = new DMEInterface.InfoValue(h2);
			p[16] = new DMEInterface.InfoValue(t);
			p[17] = new DMEInterface.InfoValue(tn);
			p[18] = new DMEInterface.InfoValue(XMLStringConverter.EncodeFromXmlString(xmlSettingsString));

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
		public double W => this.w;
		public double SL => this.sl;
		public double SR => this.sr;
		public double OR => this.or;
		public double H1 => this.h1;
		public double H2 => this.h2;
		public string T => this.t;
		public double TN => this.tn;
		public string XmlSettingsString => this.xmlSettingsString;
	}
}
