/*
 * Validates segment data against the limits in the RangeAndDefaultValues9499 given to the
 * constructor. Most public checks walk one ArrayList, clear each entry's error list, add
 * ErrorsEnum codes for values out of range and return false if any entry failed. Most entries are
 * written back at their own index, but the field device and trunk participant checks swap in new
 * copies that carry only selected properties. CheckTrunkParticipantsData recounts the active DI/DO
 * boxes that CheckFieldDeviceDataRanges adds to its device limit.
 * CheckTerminatorAtHostAndPowerSupply appends errors without clearing, so it belongs after the
 * host and power supply checks.
 */
using System;
using System.Collections;

namespace _9499.TM
{
	/// <summary>
	/// checks the ranges of all inut data
	/// </summary>
	public class CheckDataRanges
	{
		/// <summary>
		/// Limits read by every range check. The constructor sets it, and nothing replaces it
		/// afterwards.
		/// </summary>
		RangeAndDefaultValues9499 range = null;
		/// <summary>
		/// Holds the field device being read in CheckFieldDeviceDataRanges. After the method ends
		/// it still points to the last entry read.
		/// </summary>
		FieldDeviceObject fd1 = null;
		/// <summary>
		/// Counts active DI/DO boxes. Only CheckTrunkParticipantsData counts it anew, and
		/// CheckFieldDeviceDataRanges reads it, so the trunk check must run first for the device
		/// limit to include boxes.
		/// </summary>
		int countDIDOBox = 0;

		/// <summary>
		/// Keeps the limits object by reference, so later changes to its properties apply to later
		/// checks.
		/// </summary>
		public CheckDataRanges(RangeAndDefaultValues9499 Range)
		{
			range = Range;
		}

		/// <summary>
		/// check as Trunk Segment connected segment label
		/// </summary>
		/// <param name="SegmentLabel">type: ArrayList</param>
		/// <returns></returns>
		public bool CheckSegmentLabelDataRanges(ArrayList SegmentLabel)
		{
			bool retVal = true;

			for (int i=0; i<SegmentLabel.Count;i++)
			{
				// Entries are cast directly, so an element that is not a SegmentLabelObject throws
				// InvalidCastException.
				SegmentLabelObject sl = ((SegmentLabelObject)(SegmentLabel[i]) );
				// Clearing first leaves the list holding only this run's errors for this label.
				sl.SegmentLabelError.Clear();

				//check default field device load
				if(!CheckMinMaxRange(range.SegmentLabelDefaultFieldDeviceLoadMin,range.SegmentLabelDefaultFieldDeviceLoadMax,sl.DefaultFieldDeviceLoad))
				{
					sl.SegmentLabelError.Add(ErrorsEnum.tmSegmentLabelDefaultFieldDeviceLoadRange);
					retVal = false;
				}

				//check default field device voltage
				if(!CheckMinMaxRange(range.SegmentLabelDefaultFieldDeviceMinVoltageMin,range.SegmentLabelDefaultFieldDeviceMinVoltageMax,sl.DefaultFieldDeviceMinVoltage))
				{
					sl.SegmentLabelError.Add(ErrorsEnum.tmSegmentLabelDefaultFieldDeviceMinVoltageRange);
					retVal = false;
				}

				//check default spur length
				if(!CheckMinMaxRange(range.SegmentLabelDefaultSpurLengthMin,range.SegmentLabelDefaultSpurLengthMax,sl.DefaultSpurLength))
				{
					// Metric and imperial labels get different error codes. A MeasureSystem equal
					// to neither string adds no code, but retVal still becomes false.
					if(sl.MeasureSystem == TechnicalModule.MetricAsString)
						sl.SegmentLabelError.Add(ErrorsEnum.tmSegmentLabelDefaultSpurLengthRange);
				
					if(sl.MeasureSystem == TechnicalModule.ImperialAsString)
						sl.SegmentLabelError.Add(ErrorsEnum.tmSegmentLabelDefaultSpurLengthRangeI);

					retVal = false;
				}

				//check max available temperature
				if(!CheckMinMaxRange(range.SegmentLabelMaxAvailableTemperatureMin,range.SegmentLabelMaxAvailableTemperatureMax,sl.MaxAvailableTemperature))
				{
					if(sl.MeasureSystem == TechnicalModule.MetricAsString)
						sl.SegmentLabelError.Add(ErrorsEnum.tmSegmentLabelMaxAvailableTemperatureRange);
				
					if(sl.MeasureSystem == TechnicalModule.ImperialAsString)
						sl.SegmentLabelError.Add(ErrorsEnum.tmSegmentLabelMaxAvailableTemperatureRangeI);

					retVal = false;
				}

				//check spur cable type
				if(!CheckMinMaxRange(range.SegmentLabelSpurCableTypeMin,range.SegmentLabelSpurCableTypeMax,sl.SpurCableType))
				{
					if(sl.MeasureSystem == TechnicalModule.MetricAsString)
						sl.SegmentLabelError.Add(ErrorsEnum.tmSegmentLabelSpurCableTypeRange);
				
					if(sl.MeasureSystem == TechnicalModule.ImperialAsString)
						sl.SegmentLabelError.Add(ErrorsEnum.tmSegmentLabelSpurCableTypeRangeI);

					retVal = false;
				}
		
				//check trunk cable type
				if(!CheckMinMaxRange(range.SegmentLabelTrunkCableTypeMin,range.SegmentLabelTrunkCableTypeMax,sl.TrunkCableType))
				{
					if(sl.MeasureSystem == TechnicalModule.MetricAsString)
						sl.SegmentLabelError.Add(ErrorsEnum.tmSegmentLabelTrunkCableTypeRange);
				
					if(sl.MeasureSystem == TechnicalModule.ImperialAsString)
						sl.SegmentLabelError.Add(ErrorsEnum.tmSegmentLabelTrunkCableTypeRangeI);

					retVal = false;
				}

				// Removing and reinserting at the same index puts back the same object, so the
				// list keeps its order and count and i stays valid.
				SegmentLabel.RemoveAt(i);
				SegmentLabel.Insert(i,sl);
			}

			return retVal;
		}

		/// <summary>
		/// check cable fragments
		/// </summary>
		/// <param name="CableFragment"></param>
		/// <param name="Host">indicates if the Terminator is activated, if yes only one cable fragemnt with index 0 and terminator is valid</param>
		/// <param name="measureSystem"></param>
		/// <returns></returns>
		public bool CheckCableFragmentDataRanges(ArrayList CableFragment, ArrayList Host, string measureSystem)
		{
			bool retVal = true;

			//check cable fragmnet 0
			if(CableFragment.Count > 0)
			{
				// Host[0] is read only when at least one fragment exists; Host must then hold an
				// entry, or ArgumentOutOfRangeException follows.
				HostObject h = (HostObject)(Host[0]);

				// Fragment 0 gets limits that depend on the host terminator. With the terminator
				// set, the normal fragment length limits and codes apply; without it, the field
				// device cable length limits and the separate Fragment0 codes apply.
				CableFragmentObject cf = ((CableFragmentObject)(CableFragment[0]) );
				cf.CableFragmentError.Clear();

				//if termnator activated => check for real cable fragment else check for field device cable
				if(h.Terminator)
				{
					//for real cable fragment check fragment range
					if(!CheckMinMaxRange(range.CableFragmentLengthMin,range.CableFragmentLengthMax,cf.Length))
					{
						if(measureSystem == TechnicalModule.MetricAsString)
							cf.CableFragmentError.Add(ErrorsEnum.tmCableFragmentLengthRange);
				
						if(measureSystem == TechnicalModule.ImperialAsString)
							cf.CableFragmentError.Add(ErrorsEnum.tmCableFragmentLengthRangeI);

						retVal = false;
					}
				}
				else
				{
					//for fielddevice cable check fragment range
					if(!CheckMinMaxRange(range.FieldDeviceCableLengthMin,range.FieldDeviceCableLengthMax,cf.Length))
					{
						if(measureSystem == TechnicalModule.MetricAsString)
							cf.CableFragmentError.Add(ErrorsEnum.tmCableFragment0LengthRange);
				
						if(measureSystem == TechnicalModule.ImperialAsString)
							cf.CableFragmentError.Add(ErrorsEnum.tmCableFragment0LengthRangeI);

						retVal = false;
					}
				}

				//check type
				if(!CheckMinMaxRange(range.SegmentLabelTrunkCableTypeMin,range.SegmentLabelTrunkCableTypeMax,cf.Type))
				{
					if(measureSystem == TechnicalModule.MetricAsString)
						cf.CableFragmentError.Add(ErrorsEnum.tmCableFragmentTypeRange);
				
					if(measureSystem == TechnicalModule.ImperialAsString)
						cf.CableFragmentError.Add(ErrorsEnum.tmCableFragmentTypeRangeI);

					retVal = false;
				}
			}
			

			//check all other cabel fragments
			for (int i=1; i < CableFragment.Count;i++)
			{
				CableFragmentObject cf = ((CableFragmentObject)(CableFragment[i]) );
				cf.CableFragmentError.Clear();

				//check range
				if(!CheckMinMaxRange(range.CableFragmentLengthMin,range.CableFragmentLengthMax,cf.Length))
				{
					if(measureSystem == TechnicalModule.MetricAsString)
						cf.CableFragmentError.Add(ErrorsEnum.tmCableFragmentLengthRange);
				
					if(measureSystem == TechnicalModule.ImperialAsString)
						cf.CableFragmentError.Add(ErrorsEnum.tmCableFragmentLengthRangeI);

					retVal = false;
				}

				//check type
				if(!CheckMinMaxRange(range.SegmentLabelTrunkCableTypeMin,range.SegmentLabelTrunkCableTypeMax,cf.Type))
				{
					if(measureSystem == TechnicalModule.MetricAsString)
						cf.CableFragmentError.Add(ErrorsEnum.tmCableFragmentTypeRange);
				
					if(measureSystem == TechnicalModule.ImperialAsString)
						cf.CableFragmentError.Add(ErrorsEnum.tmCableFragmentTypeRangeI);

					retVal = false;
				}
			}

			return retVal;
		}

		/// <summary>
		/// check chart6 spur
		/// </summary>
		/// <param name="FieldDevice"></param>
		/// <returns></returns>
		public bool CheckFieldDeviceDataRanges(ArrayList FieldDevice, string measureSystem)
		{
			bool retVal = true;
			// Counts active devices in list order, so the device limit is hit by the later ones.
			int nrOfActivFD = 0;
			for (int i = 0;  i < FieldDevice.Count; i++)
			{
				fd1 =	( (FieldDeviceObject)FieldDevice[i] );
				
				// Each entry is replaced by a new object that copies only six properties, and any
				// other property comes from the constructor. Inactive entries are replaced too,
				// but are not range checked.
				FieldDeviceObject fd = new FieldDeviceObject();

				fd.Activate =	fd1.Activate;
				fd.TagName =	fd1.TagName;
				fd.SpurCableType =	fd1.SpurCableType;
				fd.OperatingCurrent =	fd1.OperatingCurrent;
				fd.SpurCableLength=	fd1.SpurCableLength;
				fd.Visible =	fd1.Visible;

				if(fd.Activate)
				{
					fd.FieldDeviceError.Clear();
					//check max count of field devices on a ftt
					if(++nrOfActivFD+(int)countDIDOBox > 23)
					{
						fd.FieldDeviceError.Add(ErrorsEnum.tmFieldDeviceTooManyFieldDevices);
						retVal = false;
					}

					//check spur range
					if(!CheckMinMaxRange(range.FieldDeviceCableLengthMin,range.FieldDeviceCableLengthMax,fd.SpurCableLength))
					{
						if(measureSystem == TechnicalModule.MetricAsString)
							fd.FieldDeviceError.Add(ErrorsEnum.tmFieldDeviceCableLengthRange);
				
						if(measureSystem == TechnicalModule.ImperialAsString)
							fd.FieldDeviceError.Add(ErrorsEnum.tmFieldDeviceCableLengthRangeI);

						retVal = false;
					}

					//check type
					if(!CheckMinMaxRange(range.FieldDeviceCableTypeMin,range.FieldDeviceCableTypeMax,fd.SpurCableType))
					{
						if(measureSystem == TechnicalModule.MetricAsString)
							fd.FieldDeviceError.Add(ErrorsEnum.tmFieldDeviceCableTypeRange);
				
						if(measureSystem == TechnicalModule.ImperialAsString)
							fd.FieldDeviceError.Add(ErrorsEnum.tmFieldDeviceCableTypeRangeI);

						retVal = false;
					}

					//check load
					if(!CheckMinMaxRange(range.FieldDeviceOperatingCurrentMin,range.FieldDeviceOperatingCurrentMax,fd.OperatingCurrent))
					{
						fd.FieldDeviceError.Add(ErrorsEnum.tmFieldDeviceOperatingCurrentRange);
						retVal = false;
					}
				}
				// The caller's list ends up holding the copies, not the objects it passed in.
				FieldDevice.RemoveAt(i);
				FieldDevice.Insert(i,fd);
			}
			return retVal;
		}

		/// <summary>
		/// check as host connected power supply
		/// </summary>
		/// <param name="PowerSupply"></param>
		/// <returns></returns>
		public bool CheckPowerSupplyDataRanges(ArrayList PowerSupply)
		{
			bool retVal = true;

			for (int i=0; i<PowerSupply.Count;i++)
			{
				// Both checks always run, so one supply can collect two codes.
				PowerSupplyObject ps = ((PowerSupplyObject)(PowerSupply[i]) );
				ps.PowerSupplyError.Clear();

				//check idle voltage range
				if(!CheckMinMaxRange(range.PowerSupplyIdleVoltageMin,range.PowerSupplyIdleVoltageMax,ps.IdleVoltage))
				{
					ps.PowerSupplyError.Add(ErrorsEnum.tmPowerSupplyIdleVoltageRange);
					retVal = false;
				}

				//check nominal current range
				if(!CheckMinMaxRange(range.PowerSupplyNominalCurrentMin,range.PowerSupplyNominalCurrentMax,ps.NominalCurrent))
				{
					ps.PowerSupplyError.Add(ErrorsEnum.tmPowerSupplyNominalCurrentRange);
					retVal = false;
				}
				
				PowerSupply.RemoveAt(i);
				PowerSupply.Insert(i,ps);
			}
			
			return retVal;

		}


		/// <summary>
		/// Checks terminators on the first host and the first power supply only, so both lists must
		/// be non-empty. Topology is compared case-insensitively. For "FF" exactly one of the two
		/// must have its terminator set, for "PA" the power supply must, and any other topology
		/// passes.
		/// </summary>
		public bool CheckTerminatorAtHostAndPowerSupply(string topology, ArrayList Host, ArrayList PowerSupply)
		{
			HostObject h = ((HostObject)(Host[0]));
			PowerSupplyObject ps = ((PowerSupplyObject)(PowerSupply[0]));

			if(topology.ToLower() == "FF".ToLower())
			{
				if (!h.Terminator &&  !ps.Terminator)
				{
					h.HostError.Add(ErrorsEnum.tmHostTerminatorMissing);
					ps.PowerSupplyError.Add(ErrorsEnum.tmPowerSupplyTerminatorMissing);
					return false;
				}

				if (h.Terminator && ps.Terminator)
				{
					h.HostError.Add(ErrorsEnum.tmHostTooManyTerminators);
					ps.PowerSupplyError.Add(ErrorsEnum.tmPowerSupplyTooManyTerminators);
					return false;
				}
				return true;
			}
			else
			{
				// PA looks only at the power supply; a host terminator is neither required nor
				// rejected here.
				if(topology.ToLower() == "PA".ToLower())
				{
					if(!ps.Terminator)
					{
						ps.PowerSupplyError.Add(ErrorsEnum.tmPowerSupplyTerminatorMissing);
						return false;
					}
					return true;
				}
			}

			// Reached only for topologies other than FF and PA, which get no terminator check.
			return true;
		}

		public bool CheckHostDataRanges(ArrayList Host)
		{
			bool retVal = true;

			for (int i=0; i<Host.Count;i++)
			{
				// Clearing here also drops any terminator errors added earlier to this host.
				HostObject h = ((HostObject)(Host[i]) );
				h.HostError.Clear();

				//check operating current range
				if(!CheckMinMaxRange(range.HostOperatingCurrentMin,range.HostOperatingCurrentMax,h.OperatingCurrent))
				{
					h.HostError.Add(ErrorsEnum.tmHostOperatingCurrentRange);
					retVal = false;
				}

				Host.RemoveAt(i);
				Host.Insert(i,h);
			}
			
			return retVal;
		}

		/// <summary>
		/// Errors are collected first as one ErrorCheckTrunkParticipants code per index in tError.
		/// A later rule therefore overwrites an earlier one for the same participant, and each
		/// rebuilt entry gets at most one error.
		/// </summary>
		public bool CheckTrunkParticipantsData(ArrayList aTrunkParticipants)
		{
			bool retVal = true;
			bool tActiveFound = false;
			countDIDOBox = 0;
			// Counts only terminators on active participants.
			int TerminatorCount = 0;
			// Ends as the index of the last active participant, or 0 when none is active.
			int Terminator = 0;

			bool[] tActive = new bool[aTrunkParticipants.Count];
			bool[] tTerminator = new bool[aTrunkParticipants.Count];

			int[] tError = new int[aTrunkParticipants.Count];

			for(int i = 0; i < aTrunkParticipants.Count; i++)
			{
				TrunkParticipantsObject tp = ((TrunkParticipantsObject)aTrunkParticipants[i]);

				tActive[i] = tp.IsActive;
				tTerminator[i] = tp.Terminator;

				//only one terminator at a time
				if(tp.IsActive)
				{
					tActiveFound = true;
					if(tp.IsDiDoBox)
					{
						// Only active DI/DO boxes count toward the field device limit.
						countDIDOBox++;
					}
					if (tp.Terminator)
					{
						TerminatorCount++;
					}
					Terminator = i;
				}
			}


			// A non-empty list must hold at least four entries, since indices 0 to 3 are read.
			// Participants from index 4 on take part only in the terminator rules.
			if (aTrunkParticipants.Count > 0)
			{
				//an active participant needs an active predecessor
				if (tActive[2])
				{
					if (!tActive[1])
						tError[1]=(int)ErrorCheckTrunkParticipants.TPNotActive;
					
				}
				else
				{
					if(tActive[3])
						tError[2]=(int)ErrorCheckTrunkParticipants.TPNotActive;
					
				}

				if(tActive[1])
				{
					if(!tActive[0])
						tError[0]=(int)ErrorCheckTrunkParticipants.TPNotActive;
				}
				else
				{
					
					if(tActive[2] || tError[2]== (int)ErrorCheckTrunkParticipants.TPNotActive)
						tError[1]=(int)ErrorCheckTrunkParticipants.TPNotActive;

					//T0 must be activated if any participant is activated
					if(!tActive[0])
					{
						if(tActiveFound)
							tError[0]=(int)ErrorCheckTrunkParticipants.TPNotActive;
					}
				}

				//set a error on the last active participant if no terminator is activated
				if(TerminatorCount == 0)
				{
					if(tActiveFound)
						tError[Terminator] =(int)ErrorCheckTrunkParticipants.TPTerminatorMissing;
				}

				//set a error on all terminators if more then one terminator is activated
				if(TerminatorCount > 1)
				{
					// Flags every entry whose Terminator flag is set, inactive ones included.
					if(tActiveFound)
					{
						for (int i=0; i < aTrunkParticipants.Count; i++)
						{
							if (tTerminator[i])
								tError[i]=(int)ErrorCheckTrunkParticipants.TPTooManyTerminators;
						}
					}
				}

				//set a error on the terminator if it is not at the last active participant
				if(TerminatorCount == 1)
				{
					// One active terminator that is not on the last active participant flags each
					// entry with the flag set. Example: with T0 to T2 active and the terminator on
					// T1, T1 gets the wrong-position code.
					if(tActiveFound && !tTerminator[Terminator])
					{
						for (int i=0; i < aTrunkParticipants.Count; i++)
						{
							if (tTerminator[i])
								tError[i]= (int)ErrorCheckTrunkParticipants.TPWrongTerminatorPosition;
						}
					}
				}
			}
			
			for(int i = 0; i < aTrunkParticipants.Count; i++)
			{
				TrunkParticipantsObject t = ((TrunkParticipantsObject)aTrunkParticipants[i]);
				// The new object copies twelve properties but not the old error list. Then the
				// code from tError, if any, is added.
				TrunkParticipantsObject tp = new TrunkParticipantsObject();

				tp.ActualCurrent =	t.ActualCurrent;
				tp.ActualVoltage =	t.ActualVoltage;
				tp.Description =	t.Description;
				tp.InternalIndex =	t.InternalIndex;
				tp.IsActive =	t.IsActive;
				tp.IsDiDoBox =	t.IsDiDoBox;
				tp.NrSpur =	t.NrSpur;
				tp.SumCurrentIs =	t.SumCurrentIs;
				tp.TagName =	t.TagName;
				tp.Terminator =	t.Terminator;
				tp.Type =	t.Type;
				tp.UtpMin =	t.UtpMin;

				switch(tError[i])
				{
					case (int)ErrorCheckTrunkParticipants.TPNotActive:				
						tp.TrunkParticipantsError.Add(ErrorsEnum.tmTPNotActive);
						retVal = false;
						break;

					case (int)ErrorCheckTrunkParticipants.TPTerminatorMissing:
						tp.TrunkParticipantsError.Add(ErrorsEnum.tmTPTerminatorMissing);
						retVal = false;
						break;

					case (int)ErrorCheckTrunkParticipants.TPTooManyTerminators:
						tp.TrunkParticipantsError.Add(ErrorsEnum.tmTPTooManyTerminators);
						retVal = false;
						break;

					case (int)ErrorCheckTrunkParticipants.TPWrongTerminatorPosition:
						tp.TrunkParticipantsError.Add(ErrorsEnum.tmTPWrongTerminatorPosition);
						retVal = false;
						break;
				}
				aTrunkParticipants.RemoveAt(i);
				aTrunkParticipants.Insert(i,tp);
			}
			return retVal;
		}
		/// <summary>
		/// check min, max ranges for integer and double
		/// </summary>
		/// <param name="MinValue"></param>
		/// <param name="MaxValue"></param>
		/// <param name="Value"></param>
		/// <returns></returns>
		private bool CheckMinMaxRange(double MinValue, double MaxValue, double Value)
		{
			if  (Value < MinValue)
			{
				return false;
			}
			if  (Value > MaxValue)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// ckecks if the activated spurs follow in ascending order
		/// </summary>
		/// <param name="aTrunkParticipants"></param>
		/// <param name="aFieldDevice"></param>
		/// <returns></returns>
		public bool CheckSpurActivated(System.Collections.ArrayList aTrunkParticipants, System.Collections.ArrayList aFieldDevice)
		{
			for (int i = 0; i < aTrunkParticipants.Count; i++)
			{
				TrunkParticipantsObject tp = ( (TrunkParticipantsObject)aTrunkParticipants[i] );

				if (tp.IsActive)
				{
					if(tp.Type.ToLower() == TrunkParticipantsObject.Type_9411_21_2_41.ToLower() ||
						tp.Type.ToLower() == TrunkParticipantsObject.Type_9411_24_2_41.ToLower())
					{
						// Compares neighbouring pairs only; with NrSpur 0 or 1 nothing is checked.
						for (int sp = 0; sp < tp.NrSpur-1; sp++)
						{
							FieldDeviceObject spu1 = (FieldDeviceObject)aFieldDevice[(i*TechnicalModule.MaxCountOfSpursInTP) +sp];
							FieldDeviceObject spu2 = (FieldDeviceObject)aFieldDevice[(i*TechnicalModule.MaxCountOfSpursInTP) +(sp+1)];

							if(!spu1.Activate && spu2.Activate)
							{
								//add a error to the TP
								TrunkParticipantsObject t = ((TrunkParticipantsObject)aTrunkParticipants[i]);
								// The old error list is not copied, so the replacement carries the
								// ascending-order code instead of any codes
								// CheckTrunkParticipantsData placed on the old object.
								TrunkParticipantsObject tp1 = new TrunkParticipantsObject();
								tp1.ActualCurrent =	t.ActualCurrent;
								tp1.ActualVoltage =	t.ActualVoltage;
								tp1.Description =	t.Description;
								tp1.InternalIndex =	t.InternalIndex;
								tp1.IsActive =	t.IsActive;
								tp1.IsDiDoBox =	t.IsDiDoBox;
								tp1.NrSpur =	t.NrSpur;
								tp1.SumCurrentIs =	t.SumCurrentIs;
								tp1.TagName =	t.TagName;
								tp1.Terminator =	t.Terminator;
								tp1.Type =	t.Type;
								tp1.UtpMin =	t.UtpMin;
								tp1.TrunkParticipantsError.Add(ErrorsEnum.tmTPActivateSpursInAscendingOrder);
								aTrunkParticipants.RemoveAt(i);
								aTrunkParticipants.Insert(i,tp1);
								return false;
							}
						}
					}
				}
			}
			return true;
		}

		

	}
}
