using System;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
	/// <summary>
	/// Describes a point of interest: centre, circle normal, cylinder axis, left and right
	/// distances, axial shift, and XML settings.
	/// </summary>
	public class ServerEventCZPointOfInterest : ServerEvent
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
		/// Distance in left direction in milimeters
		/// </summary>
		private double sl;
		/// <summary>
		/// Distance in right direction in milimeters
		/// </summary>
		private double sr;
		/// <summary>
		/// Shift in cylinder axis direction in milimeters
		/// </summary>
		private double or;
		/// <summary>
		/// VOI settings XML string
		/// </summary>
		private string xmlSettingsString;

		/// <summary>
		/// This has the same leading layout as the line and arc events but no extents, thickness or
		/// orientation values.
		/// </summary>
		public ServerEventCZPointOfInterest(string guid, double x, double y, double z,
							double i, double j, double k,
							double l, double m, double n,
							double sl, double sr, double or,
							string xmlSettingsString,
							bool isUserEnabledAtEvent, bool reportToDME)
						: base("CZPointOfInterest", false, true, isUserEnabledAtEvent, reportToDME)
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
			this.sl = sl;
			this.sr = sr;
			this.or = or;
			this.xmlSettingsString = xmlSettingsString;
		}

		/// <summary>
		/// The response holds 14 values by position: guid, x y z, i j k, l m n, sl, sr, or, and the
		/// encoded settings.
		/// </summary>
		protected override DMEInterface.JobResponse CreateResponse(IJobExecutionInformationStorage informationStorage)
		{
			var p = new DMEInterface.InfoValue[14];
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
			p[10] = new DMEInterface.InfoValue(sl);
			p[11] = new DMEInterface.InfoValue(sr);
			p[12] = new DMEInterface.InfoValue(or);
			p[13] = new DMEInterface.InfoValue(XMLStringConverter.EncodeFromXmlString(xmlSettingsString));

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
		public double SL => this.sl;
		public double SR => this.sr;
		public double OR => this.or;
		public string XmlSettingsString => this.xmlSettingsString;
	}
}
