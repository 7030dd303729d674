/*
 * Records, for each machine correction, whether it is inactive, available or active on the control
 * or on the server, together with a timestamp. Each state is a plain field behind a get/set
 * property with no checks, so callers fill the object one property at a time. A new instance
 * starts with every state Inactive and TimeStamp set to the moment of construction.
 */
using System;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
	/// <summary>
	/// Values skip 2, so ActiveOnControl is 3, and Inactive is 0, which makes it the default of
	/// every state field below.
	/// </summary>
	public enum ActiveCorrectionExecutionState
	{
		Inactive =0,
		AvailableOnControl = 1,
		ActiveOnControl = 3,
		AvailableOnServer = 4,
		ActiveOnServer = 5
	}

	public class CAACorrections
	{
		#region FIELDS
		private ActiveCorrectionExecutionState	mtForce;
		private ActiveCorrectionExecutionState	mtPos;
		private ActiveCorrectionExecutionState	guideFlex;
		private ActiveCorrectionExecutionState	gFlex_xy;
		private ActiveCorrectionExecutionState	gFlex_xz;
		private ActiveCorrectionExecutionState	gFlex_yz;
		private ActiveCorrectionExecutionState	guide;
		private ActiveCorrectionExecutionState	guidTemp;
		private ActiveCorrectionExecutionState	square;
		private ActiveCorrectionExecutionState	gantry;
		private ActiveCorrectionExecutionState	rotCar;
		private ActiveCorrectionExecutionState	tempCorr;
		private ActiveCorrectionExecutionState	bendStat;
		private ActiveCorrectionExecutionState	bendDyn;
		private ActiveCorrectionExecutionState	probeStat;
		private ActiveCorrectionExecutionState	probeDyn;
		private ActiveCorrectionExecutionState	pks;
		/// <summary>
		/// Only the constructor and the TimeStamp setter change this; setting a correction state
		/// leaves it untouched.
		/// </summary>
		DateTime timeStamp;
		#endregion

		#region CONSTRUCTION/DESTRUCTION
		public CAACorrections()
		{
			// Local time of creation, kept until a caller overwrites TimeStamp.
			timeStamp = DateTime.Now;
		}
		#endregion


		#region PROPERTIES
		/// <summary>
		/// Fixed text that is the same for every instance and has no setter.
		/// </summary>
		public string	Name					{get{return "active corrections";}}
		public DateTime	TimeStamp				{get{return timeStamp;}		set{timeStamp = value;}}
		public ActiveCorrectionExecutionState	MtForce	{get{return mtForce;}	set{mtForce=value;}}
		public ActiveCorrectionExecutionState	MtPos	{get{return mtPos;}		set{mtPos=value;}}
		public ActiveCorrectionExecutionState	GuideFlex{get{return guideFlex;}set{guideFlex=value;}}
		public ActiveCorrectionExecutionState	GFlex_XY{get{return gFlex_xy;}	set{gFlex_xy=value;}}
		public ActiveCorrectionExecutionState	GFlex_XZ{get{return gFlex_xz;}	set{gFlex_xz=value;}}
		public ActiveCorrectionExecutionState	GFlex_YZ{get{return gFlex_yz;}	set{gFlex_yz=value;}}
		public ActiveCorrectionExecutionState	Guide	{get{return guide;}		set{guide=value;}}
		public ActiveCorrectionExecutionState	GuidTemp{get{return guidTemp;}	set{guidTemp=value;}}
		public ActiveCorrectionExecutionState	Square	{get{return square;}	set{square=value;}}
		public ActiveCorrectionExecutionState	Gantry	{get{return gantry;}	set{gantry=value;}}
		public ActiveCorrectionExecutionState	BendStat{get{return bendStat;}	set{bendStat=value;}}
		public ActiveCorrectionExecutionState	BendDyn{get{return bendDyn;}	set{bendDyn=value;}}
		public ActiveCorrectionExecutionState	TempCorr{get{return tempCorr;}	set{tempCorr=value;}}
		public ActiveCorrectionExecutionState	RotCar{get{return rotCar;}		set{rotCar=value;}}
		public ActiveCorrectionExecutionState	ProbeStat{get{return probeStat;}set{probeStat=value;}}
		public ActiveCorrectionExecutionState	ProbeDyn{get{return probeDyn;}	set{probeDyn=value;}}
		public ActiveCorrectionExecutionState	PKS{get{return pks;}			set{pks=value;}}
		#endregion
	}

}
