using System;
using System.Collections.Generic;
using PMxCoreData;

namespace MateRxApp
{
	/// <summary>
	/// String formatted MSI table of male and female pairings for display.
	/// </summary>
	public class MateRxViewType
	{        
		#region Properties
		private int ntop; 
		/// <summary>
		/// Number of male individuals in list (shown in top header row)
		/// </summary>
		public int NTop
		{
			get
			{
				return ntop;
			}
		}
		private int nleft;
		/// <summary>
		/// Number of females in list (shown in left header column)
		/// </summary>
		public int NLeft
		{
			get
			{
				return nleft;
			}
		}
		private List<Individual> m_ilTop = new List<Individual>(); 
		/// <summary>
		/// List of individuals shown in top row
		/// </summary>
		public List<Individual> ilTop
		{
			get
			{
				return m_ilTop;
			}
		}
		private List<Individual> m_ilLeft = new List<Individual>();
		/// <summary>
		/// List of individuals shown in left column
		/// </summary>
		public List<Individual> ilLeft
		{
			get
			{
				return m_ilLeft;
			}
		}
		private string[,] data;
		/// <summary>
		/// Data in table formatted for output to controls
		/// </summary>
		public string[,] Data
		{
			get
			{
				return data;
			}
		}
		#endregion
		/// <summary>
		/// Create a string formatted MSI table for display
		/// </summary>
		/// <param name="mateRx">The MateRxType for which the MSI table will be created</param>
		/// <param name="institution">The institution's ID if only that institution's individuals are wanted. 
		/// Or can be "ALL" for all institutions.</param>
		/// <param name="info">The information desired in the table, generally use MateRxEnums.MSIInfo.MSI</param>
		public MateRxViewType(MateRxType mateRx, string institution, MateRxEnums.MSIInfo info)
		{
			if (mateRx == null || institution == null)
			{
				throw new Exception("MateRx.NullParamsInViewCall");
			}

			// Males, then unknown-sex animals when shown as male (ShowAsBoth or ShowAsMale), fill
			// the top row; ntop always ends equal to m_ilTop.Count.
			ntop = 0;
			// Only the exact string "ALL" skips the location filter; any other value, including
			// differently cased text, is compared to each Individual.Location.
			if (institution == "ALL")
			{
				foreach (Individual top in mateRx.ilMateRxMales)
				{
					m_ilTop.Add(top);
					ntop++;
				}
				// With ShowAsBoth the same unknown-sex individual appears in both lists, so the
				// grid holds cells pairing it with itself.
				if (mateRx.MateRx_Assumptions.HandleUNKSexMethod == MateRxEnums.handeling_UnknownSex.ShowAsBoth || 
					mateRx.MateRx_Assumptions.HandleUNKSexMethod  == MateRxEnums.handeling_UnknownSex.ShowAsMale)
				{
					foreach (Individual top in mateRx.ilMateRxOtherSex)
					{
						m_ilTop.Add(top);
						ntop++;
					}
				}
			}
			else
			{
				foreach (Individual top in mateRx.ilMateRxMales)
				{
					if (top.Location == institution)
					{
						m_ilTop.Add(top);
						ntop++;
					}
				}
				if (mateRx.MateRx_Assumptions.HandleUNKSexMethod == MateRxEnums.handeling_UnknownSex.ShowAsBoth || 
					mateRx.MateRx_Assumptions.HandleUNKSexMethod == MateRxEnums.handeling_UnknownSex.ShowAsMale)
				{
					foreach (Individual top in mateRx.ilMateRxOtherSex)
					{
						if (top.Location == institution)
						{
							m_ilTop.Add(top);
							ntop++;
						}
					}
				}

			}
			// The left column takes females, then unknown-sex animals when ShowAsBoth or
			// ShowAsFemale, under the same location rule as the top row.
			nleft = 0;
			if (institution == "ALL")
			{
				foreach (Individual left in mateRx.ilMateRxFemales)
				{
					m_ilLeft.Add(left);
					nleft++;
				}
				if (mateRx.MateRx_Assumptions.HandleUNKSexMethod == MateRxEnums.handeling_UnknownSex.ShowAsBoth || 
					mateRx.MateRx_Assumptions.HandleUNKSexMethod == MateRxEnums.handeling_UnknownSex.ShowAsFemale)
				{
					foreach (Individual left in mateRx.ilMateRxOtherSex)
					{
						m_ilLeft.Add(left);
						nleft++;
					}
				}
			}
			else
			{
				foreach (Individual left in mateRx.ilMateRxFemales)
				{
					if (left.Location == institution)
					{
						m_ilLeft.Add(left);
						nleft++;
					}
				}                
				if (mateRx.MateRx_Assumptions.HandleUNKSexMethod == MateRxEnums.handeling_UnknownSex.ShowAsBoth || 
					mateRx.MateRx_Assumptions.HandleUNKSexMethod == MateRxEnums.handeling_UnknownSex.ShowAsFemale)
				{
					foreach (Individual left in mateRx.ilMateRxOtherSex)
					{
						if (left.Location == institution)
						{
							m_ilLeft.Add(left);
							nleft++;
						}
					}
				}
			}
			// An empty side (for example no males at the chosen institution) throws rather than
			// building a zero-width table.
			if (m_ilTop.Count == 0 || m_ilLeft.Count == 0)
			{
				throw new Exception("MateRx.CountZeroForView");
			}
			// The first index is the top (male) position and the second the left (female)
			// position, so 3 males and 2 females give data[3,2].
			data = new string [ntop,nleft];
			int x = 0;
			int y = 0;
			MSIType msi;
			// An info value with no matching case leaves every cell null.
			switch (info)
			{
				case MateRxEnums.MSIInfo.Ranks:
					foreach (Individual top in m_ilTop)
					{
						// y restarts for each top individual, while x only advances after a full
						// column of left individuals.
						y=0;						
						foreach (Individual left in m_ilLeft)
						{
							// GetMSI is always called with the top ID first and the left ID
							// second, matching MSIType's sire/dam order.
							msi = mateRx.GetMSI(top.ID,left.ID);
							// Ranks are single-space separated here, unlike RanksString, which
							// uses two spaces.
							data[x,y] = msi.Rank[0].ToString() + " "+ msi.Rank[1].ToString() + " " + msi.Rank[2].ToString();
							y++;
						}
						x++;
					}
					break;
				case MateRxEnums.MSIInfo.DeltaGD:
					foreach (Individual top in m_ilTop)
					{	
						y = 0;
						foreach (Individual left in m_ilLeft)
						{
							data[x,y] = mateRx.GetMSI(top.ID, left.ID).Delta_gd.ToString("0.000000");
							y++;
						}
						x++;
					}
					break;
				case MateRxEnums.MSIInfo.F:
					foreach (Individual top in m_ilTop)
					{						
						y = 0;
						foreach (Individual left in m_ilLeft)
						{
							data[x,y] = mateRx.GetMSI(top.ID, left.ID).F.ToString("0.000");
							y++;
						}
						x++;
					}
					break;
				case MateRxEnums.MSIInfo.GD_Diff:
					foreach (Individual top in m_ilTop)
					{
						y=0;						
						foreach (Individual left in m_ilLeft)
						{
							data[x,y] = mateRx.GetMSI(top.ID, left.ID).GV_Diff.ToString("0.00000");
							y++;
						}
						x++;
					}
					break;
				case MateRxEnums.MSIInfo.MSI:					
					foreach (Individual top in m_ilTop)
					{	
						y=0;
						foreach (Individual left in m_ilLeft)
						{
							string _msi = mateRx.GetMSI(top.ID, left.ID).MSI.ToString("0");
							// A whole-number MSI of 7 is shown as a dash, the same marker
							// MSIType._MSI uses for values of 7 or more.
							if (_msi == "7")
							{
								_msi = "-";
							}
							data[x,y] =  _msi;
							y++;
						}
						x++;
					}
					break;
				case MateRxEnums.MSIInfo.MSIe:
					foreach (Individual top in m_ilTop)
					{
						y=0;
						foreach (Individual left in m_ilLeft)
						{
							data[x,y] = mateRx.GetMSI(top.ID, left.ID).MSIe.ToString("0.0000");
							y++;
						}
						x++;
					}
					break;
				case MateRxEnums.MSIInfo.PercentKnown:
					foreach (Individual top in m_ilTop)
					{
						y=0;
						foreach (Individual left in m_ilLeft)
						{
							data[x,y] = mateRx.GetMSI(top.ID, left.ID).Known.ToString("0.000");
							y++;
						}
						x++;
					}
					break;				
			}
		}
	}
}
