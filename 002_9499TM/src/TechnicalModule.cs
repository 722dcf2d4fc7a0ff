/*
 * Computes the electrical operating point of a segment made of a power supply, a host, four trunk
 * participants with twelve spurs each, cable fragments and field devices, then checks the results
 * against limits and records errors on those objects. A caller sets ProjectPath and calls
 * ReadCatalogFile, then hands over the element lists through the write-only list properties; the
 * trunk participant list should come after the catalog read, because its setter looks up equation
 * constants in the catalog range. Calculate then clears outputs, validates inputs, and runs
 * IterationAlgorithm, which alternates ComputeItp with cable voltage drops until the node voltages
 * settle. It follows with ComputeOutputVoltage and CheckOutputData, and the caller reads
 * FoundError. The lists are the caller's own ArrayList objects and their elements are replaced in
 * place, so the results appear in them; the arrays Rn, Un and In and the short-circuit fields
 * carry state from one step to the next.
 */
using System;

namespace _9499.TM
{

    public class TechnicalModule
    {

        #region Private Fields

        /// <summary>
        /// Serves two roles: it is the convergence tolerance of IterationAlgorithm, and it is the
        /// factor that scales operating currents given in mA (compared with 9, 40 and 50 elsewhere)
        /// into the unit of the computed currents, which CheckOutputData multiplies back by 1000.
        /// </summary>
        private const double deviation = 0.001;
        /// <summary>
        /// Set only by ReadCatalogFile; while false, every Default* property returns null.
        /// </summary>
        private bool bCorrectCatalogData;
        /// <summary>
        /// The element lists below are replaced by the caller's lists through the setters.
        /// Computation swaps individual elements for updated copies at the same index, so the list
        /// order is the only stable identity of an element.
        /// </summary>
        private System.Collections.ArrayList aSegmentLabel = new System.Collections.ArrayList();
        private System.Collections.ArrayList aCableFragment = new System.Collections.ArrayList();
        /// <summary>
        /// Field devices are addressed as trunkIndex * MaxCountOfSpursInTP + spur, so the list
        /// needs twelve entries per trunk participant; for example, spur 3 of the third participant
        /// is entry 2 * 12 + 3 = 27.
        /// </summary>
        private System.Collections.ArrayList aFieldDevice = new System.Collections.ArrayList();
        private System.Collections.ArrayList aHost = new System.Collections.ArrayList();
        private System.Collections.ArrayList aPowerSupply = new System.Collections.ArrayList();
        private System.Collections.ArrayList aTrunkParticipant = new System.Collections.ArrayList();
        /// <summary>
        /// Catalog type lists, replaced wholesale when ReadCatalogFile succeeds and exposed as-is
        /// by the matching public properties.
        /// </summary>
        private System.Collections.ArrayList aPowerSupplyTypes = new System.Collections.ArrayList();
        private System.Collections.ArrayList aTrunkParticipantTypes = new System.Collections.ArrayList();
        private System.Collections.ArrayList aCableTypes = new System.Collections.ArrayList();
        private System.Collections.ArrayList aValueCableTypes = new System.Collections.ArrayList();
        /// <summary>
        /// Parallel to each other, with one ItpEqautionConstants and one UsEquationConstants entry
        /// added for each trunk participant whose Type matches a range entry; ComputeItp and
        /// ComputeOutputVoltage read them by trunk index.
        /// </summary>
        private System.Collections.ArrayList aConstantsItp = new System.Collections.ArrayList();
        private System.Collections.ArrayList aConstantsUs = new System.Collections.ArrayList();
        /// <summary>
        /// Starts as a fresh object and is replaced by the catalog's default range on a successful
        /// ReadCatalogFile; it provides the equation constants and the limits used by
        /// CheckDataRanges.
        /// </summary>
        private RangeAndDefaultValues9499 range = new RangeAndDefaultValues9499();
        private CatalogList catalog = new CatalogList();
        /// <summary>
        /// Rounded resistance of each cable fragment, indexed like aCableFragment; fragment 0 lies
        /// between the power supply and the host node, and fragment k (k ≥ 1) carries the current
        /// of trunk participants k-1 onward.
        /// </summary>
        private double[] Rn = new double[6];
        /// <summary>
        /// Input voltage of each trunk participant for the current pass, copied from the previous
        /// pass's node voltages; 0 for inactive participants.
        /// </summary>
        private double[] Un = new double[6];
        /// <summary>
        /// Current drawn by each trunk participant, as computed by ComputeItp and summed by
        /// ComputeSumOutputCurrent.
        /// </summary>
        private double[] In = new double[6];
        /// <summary>
        /// Index into aFieldDevice of the spur that CheckOutputData charges with 50 instead of its
        /// own current while spurShortCircuit is true.
        /// </summary>
        private int shortedFDIndex = 0;
        /// <summary>
        /// Reset at the start of Calculate and set when the input range check or an output check
        /// fails; read through FoundError.
        /// </summary>
        private bool errorValue = false;
        /// <summary>
        /// Compared case-insensitively with "FF" and "PA"; only "FF" makes the host draw from the
        /// segment and gets its voltage checked.
        /// </summary>
        private string topology = "";
        private string path = "";
        /// <summary>
        /// Set by Calculate from the segment's SpurShortCircuitChecking; it switches which spur
        /// currents ComputeItp counts, which limits apply (190 instead of 160), and which error
        /// codes are raised.
        /// </summary>
        private bool spurShortCircuit = false;

        #endregion Private Fields

        #region Properties

        public static string MetricAsString
        {
            get { return "Metric"; }
        }

        public static string ImperialAsString
        {
            get { return "Imperial"; }
        }

        /// <summary>
        /// Fixed number of spurs per trunk participant, used as the stride of the field device
        /// list.
        /// </summary>
        public static int MaxCountOfSpursInTP
        {
            get
            {
                return 12;
            }
        }

        /// <summary>
        /// Equals four trunk participants times MaxCountOfSpursInTP spurs.
        /// </summary>
        public static int MaxCountOfSpurs
        {
            get { return 48; }
        }

        /// <summary>
        /// True after Calculate when the input ranges failed or any output check failed, and also
        /// after a later check fails in short-circuit mode.
        /// </summary>
        public bool FoundError
        {
            get
            {
                return errorValue;
            }
        }

        public string ProjectPath
        {
            get
            {
                return path;
            }
            set
            {
                path = value;
            }

        }

        public string Topology
        {
            get
            {
                return topology;
            }
            set
            {
                topology = value;
            }
        }

        /// <summary>
        /// Requires a successful ReadCatalogFile; otherwise DefaultHost is null and reading UtpMin
        /// throws.
        /// </summary>
        public double DefaultHostUtpMin
        {
            get
            {
                HostObject host = DefaultHost;
                return(host.UtpMin);
            }
        }
        #endregion Properties

        #region Public Properties
        public SegmentLabelObject DefaultSegmentLabel
        {
            get
            {
                // These catalog defaults are available only after a successful ReadCatalogFile;
                // before that, or after a failed read, they are null.
                return (bCorrectCatalogData) ? catalog.DefaultSegmentLabel : null;
            }
        }

        public CableFragmentObject DefaultCableFragment
        {
            get
            {
                return (bCorrectCatalogData) ? catalog.DefaultCableFragment : null;
            }
        }

        public FieldDeviceObject DefaultFieldDevice
        {
            get
            {
                return (bCorrectCatalogData) ? catalog.DefaultFieldDevice : null;
            }
        }

        public HostObject DefaultHost
        {
            get
            {
                return (bCorrectCatalogData) ? catalog.DefaultHost : null;
            }
        }

        public PowerSupplyObject DefaultPowerSupply
        {
            get
            {
                // Unlike the other defaults, this takes the first catalog power supply type rather
                // than a catalog default object, and it is null if the catalog listed none.
                return (bCorrectCatalogData) && (aPowerSupplyTypes.Count > 0) ? (PowerSupplyObject)aPowerSupplyTypes[0] : null;
            }
        }

        public TrunkParticipantsObject DefaultTrunkParticipant
        {
            get
            {
                return (bCorrectCatalogData) ? catalog.DefaultTrunkParticipants : null;
            }
        }

        /// <summary>
        /// These getters return the live lists, so a caller's changes affect the availability
        /// checks at the end of the class.
        /// </summary>
        public System.Collections.ArrayList PowerSupplyTypes
        {
            get
            {
                return aPowerSupplyTypes;
            }
        }

        public System.Collections.ArrayList TrunkParticipantsTypes
        {
            get
            {
                return aTrunkParticipantTypes;
            }
        }

        public System.Collections.ArrayList CableTypes
        {
            get
            {
                return aCableTypes;
            }
        }

        public System.Collections.ArrayList ValueCableTypes
        {
            get
            {
                return aValueCableTypes;
            }
        }

        /// <summary>
        /// The setters keep the caller's reference rather than a copy, so Calculate writes its
        /// results into the caller's lists.
        /// </summary>
        public System.Collections.ArrayList CableFragmentList
        {
            set
            {
                aCableFragment = value;
            }
        }

        public System.Collections.ArrayList HostList
        {
            set
            {
                aHost = value;
            }
        }

        public System.Collections.ArrayList FieldDeviceList
        {
            set
            {
                aFieldDevice = value;
            }
        }

        public System.Collections.ArrayList PowerSupplyList
        {
            set
            {
                aPowerSupply = value;
            }
        }

        public System.Collections.ArrayList SegmentLabelList
        {
            set
            {
                aSegmentLabel = value;
            }
        }

        /// <summary>
        /// Besides storing the list, rebuilds aConstantsItp and aConstantsUs from the current
        /// range, so it must run after ReadCatalogFile and again whenever the range changes.
        /// </summary>
        public System.Collections.ArrayList TrunkParticipantsList
        {
            set
            {
                aTrunkParticipant = value;
                // Clearing first keeps the constants from a previous list from lingering at stale
                // indices.
                if (aConstantsItp != null) aConstantsItp.Clear();
                if (aConstantsUs != null) aConstantsUs.Clear();
                if (range != null)
                {
                    System.Collections.ArrayList constatsItp = range.GetConstantsItp();
                    System.Collections.ArrayList constantsUs = range.GetConstantsUs();
                    // For each participant, the first Itp constants entry whose ParentName equals
                    // the participant's Type (case-sensitive) wins, and the Us entry at the same
                    // index j is taken with it; this relies on the two range lists being
                    // index-aligned. A participant with no match adds nothing.
                    for (int i = 0; i < aTrunkParticipant.Count; i++)
                    {
                        TrunkParticipantsObject trunkParticipant = (TrunkParticipantsObject)aTrunkParticipant[i];
                        for (int j = 0; j < constatsItp.Count; j++)
                        {
                            ItpEqautionConstants constantsItpFound = (ItpEqautionConstants)constatsItp[j];
                            UsEquationConstants constantsUsFound = (UsEquationConstants)constantsUs[j];
                            if (trunkParticipant.Type == constantsItpFound.ParentName)
                            {
                                aConstantsItp.Add(constantsItpFound);
                                aConstantsUs.Add(constantsUsFound);
                                break;
                            }
                        }
                    }
                }
            }
        }
        
        #endregion Public Properties

        #region Public Methods
        
        /// <summary>
        /// ProjectPath must be set before this call. On failure, only the flag changes: range and
        /// the type lists keep their earlier contents, but all defaults turn null.
        /// </summary>
        public void ReadCatalogFile()
        {
            bCorrectCatalogData = catalog.ReadCatalogList(ProjectPath);
            if (bCorrectCatalogData)
            {
                range = catalog.DefaultRangeObject;
                aPowerSupplyTypes = catalog.PowerSupplyTypes;
                aTrunkParticipantTypes = catalog.TrunkParticipantsTypes;
                aCableTypes = catalog.CableTypes;
                aValueCableTypes = catalog.ValueCableTypes;
            }
        }

        /// <summary>
        /// Runs the range checks in a fixed order and returns false at the first failure, so later
        /// checks do not run. Element 0 of the segment label list is read before any check, so that
        /// list must not be empty.
        /// </summary>
        public bool CheckInputDataRanges()
        {
            CheckDataRanges checkRanges = new CheckDataRanges(range);
            // The measure system of the first segment label governs how the cable fragment and
            // field device values are checked.
            string sysActual = ((SegmentLabelObject)aSegmentLabel[0]).MeasureSystem;
            if (!checkRanges.CheckSegmentLabelDataRanges(aSegmentLabel))
            {
                return (false);
            }
            if (!checkRanges.CheckHostDataRanges(aHost))
            {
                return (false);
            }
            if (!checkRanges.CheckPowerSupplyDataRanges(aPowerSupply))
            {
                return (false);
            }

            // When the terminator check fails, the cable fragment check is still called, but its
            // result is ignored and false is returned regardless.
            if (!checkRanges.CheckTerminatorAtHostAndPowerSupply(Topology, aHost, aPowerSupply))
            {
                checkRanges.CheckCableFragmentDataRanges(aCableFragment, aHost, sysActual);
                return (false);
            }
            if (!checkRanges.CheckTrunkParticipantsData(aTrunkParticipant))
            {
                return (false);
            }
            if (!checkRanges.CheckCableFragmentDataRanges(aCableFragment, aHost, sysActual))
            {
                return (false);
            }
            if (!checkRanges.CheckFieldDeviceDataRanges(aFieldDevice, sysActual))
            {
                return (false);
            }
            if (!checkRanges.CheckSpurActivated(aTrunkParticipant, aFieldDevice))
            {
                return (false);
            }
            
            return (true);
        }

        #region Iteration Section
        #region Compute Section
        /// <summary>
        /// first and last are 1-based and inclusive trunk positions. The method sums In over the
        /// active participants in that range and adds I5 once. For example, (2, 4, 0) with all
        /// active and In = {0.1, 0.05, 0.08, 0.07} gives 0.05 + 0.08 + 0.07 = 0.20. The trunk list
        /// needs at least last entries.
        /// </summary>
        private double ComputeSumOutputCurrent(int first, int last, double I5)
        {
            double sumIn = 0;
            if (aTrunkParticipant.Count > 0)
            {
                for (int i = first - 1; i < last; i++)
                {
                    TrunkParticipantsObject trunkAct = (TrunkParticipantsObject)aTrunkParticipant[i];
                    if (trunkAct.IsActive)
                    {
                        sumIn = sumIn + In[i];
                    }
                }
            }
            return (sumIn + I5);
        }

        /// <summary>
        /// Fixed-point iteration of the segment voltages. Every node starts at the supply's idle
        /// voltage. Each pass turns node voltages into participant currents through ComputeItp,
        /// then turns those currents back into node voltages through the drops over the source
        /// resistance and the cable resistances in Rn. It stops when every new voltage is no more
        /// than deviation below the previous one, or when ComputeItp fails.
        /// </summary>
        private void IterationAlgorithm()
        {
            bool pass = false;
            double diff = 0;
            // Node voltages: index 0 is the power supply output, 1 to 4 are the inputs of trunk
            // participants 0 to 3, and 5 is the host.
            double[] ustartOut = new double[6];
            // If any list is null or empty, nothing is computed and the outputs keep whatever
            // ClearOutputParameters set.
            if (aCableFragment != null && aFieldDevice != null && aHost != null && aPowerSupply != null
                && aSegmentLabel != null && aTrunkParticipant != null
                && aCableFragment.Count > 0
                && aFieldDevice.Count > 0
                && aHost.Count > 0
                && aPowerSupply.Count > 0
                && aSegmentLabel.Count > 0
                && aTrunkParticipant.Count > 0)
            {

                // Only element 0 of the host and power supply lists is used; these objects are
                // modified directly and put back at index 0 after the loop.
                PowerSupplyObject powerSupply = (PowerSupplyObject)aPowerSupply[0];
                HostObject host = (HostObject)aHost[0];
                for (int i = 0; i < 6; i++)
                {
                    ustartOut[i] = powerSupply.IdleVoltage;
                }

                // Resistances depend only on cables, temperature and participant activity, so they
                // are computed once, before the loop.
                ComputeRn();

                while (!pass)
                {
                    // Holds the previous pass's supply voltage so the convergence test below can
                    // compare it with the new one.
                    powerSupply.ActualVoltage = ustartOut[0];
                    for (int i = 0; i < aTrunkParticipant.Count; i++)
                    {
                        TrunkParticipantsObject trunkAct = (TrunkParticipantsObject)aTrunkParticipant[i];
                        if (trunkAct.IsActive)
                        {
                            // Node i + 1 feeds participant i; an inactive participant sees 0 V,
                            // which ComputeItp does not use because it skips inactive
                            // participants.
                            Un[i] = ustartOut[i + 1];
                        }
                        else
                        {
                            Un[i] = 0;
                        }
                    }
                    host.ActualVoltage = ustartOut[5];

                    //   First iteration activities:
                    if (!ComputeItp())
                    {
                        break;
                    }

                    // Supply terminal voltage: idle voltage minus the source resistance times all
                    // active participant currents plus the host current, which is doubled for a
                    // redundant host and scaled by deviation. For example, 10 mA redundant gives
                    // 0.02, and with currents summing to 0.3 and 1.5 Ω the drop is 0.32 × 1.5 =
                    // 0.48.
                    ustartOut[0] = powerSupply.IdleVoltage - ComputeSumOutputCurrent(1, 4, (host.Redundant ? 2 * host.OperatingCurrent : host.OperatingCurrent) * deviation) * powerSupply.SourceResistance;
                    TrunkParticipantsObject trunk1 = (TrunkParticipantsObject)aTrunkParticipant[0];
                    if (trunk1.IsActive)
                    {
                        // Participant 0 sits behind fragment 1, which carries the current of all
                        // four participants; with total 0.4 and Rn[1] = 2 the node lies 0.8 below
                        // the supply voltage.
                        ustartOut[1] = ustartOut[0] - ComputeSumOutputCurrent(1, 4, 0) * Rn[1];
                    }
                    else
                    {
                        ustartOut[1] = 0;
                    }

                    TrunkParticipantsObject trunk2 = (TrunkParticipantsObject)aTrunkParticipant[1];
                    if (trunk2.IsActive)
                    {
                        // Each further node subtracts one more drop, that of the fragment just
                        // before it, which carries only the currents of the participants from that
                        // position on; inactive downstream fragments have Rn of 0 and add no drop.
                        ustartOut[2] = ustartOut[0] - ComputeSumOutputCurrent(1, 4, 0) * Rn[1] - ComputeSumOutputCurrent(2, 4, 0) * Rn[2];
                    }
                    else
                    {
                        ustartOut[2] = 0;
                    }

                    TrunkParticipantsObject trunk3 = (TrunkParticipantsObject)aTrunkParticipant[2];
                    if (trunk3.IsActive)
                    {
                        ustartOut[3] = ustartOut[0] - ComputeSumOutputCurrent(1, 4, 0) * Rn[1] - ComputeSumOutputCurrent(2, 4, 0) * Rn[2] - ComputeSumOutputCurrent(3, 4, 0) * Rn[3];
                    }
                    else
                    {
                        ustartOut[3] = 0;
                    }

                    TrunkParticipantsObject trunk4 = (TrunkParticipantsObject)aTrunkParticipant[3];
                    if (trunk4.IsActive)
                    {
                        ustartOut[4] = ustartOut[0] - ComputeSumOutputCurrent(1, 4, 0) * Rn[1] - ComputeSumOutputCurrent(2, 4, 0) * Rn[2] - ComputeSumOutputCurrent(3, 4, 0) * Rn[3] - ComputeSumOutputCurrent(4, 4, 0) * Rn[4];
                    }
                    else
                    {
                        ustartOut[4] = 0;
                    }

                    // The host is powered from the segment only in FF topology, through fragment
                    // 0; in other topologies its node is 0.
                    if (Topology.ToLower() == "FF".ToLower())
                    {
                        ustartOut[5] = ustartOut[0] - (host.Redundant ? 2 * host.OperatingCurrent : host.OperatingCurrent) * deviation * Rn[0];
                    }
                    else
                    {
                        ustartOut[5] = 0;
                    }

                    // Convergence is judged on the signed difference previous minus new, against
                    // deviation, first for the supply, then for each active participant, then for
                    // the host; any failing check starts another pass.
                    if ((powerSupply.ActualVoltage - ustartOut[0]) < deviation)
                    {
                        pass = true;
                    }
                    else
                    {
                        pass = false;
                    }
                    if (pass)
                    {
                        for (int i = 0; i < aTrunkParticipant.Count; i++)
                        {
                            TrunkParticipantsObject trunkAct = (TrunkParticipantsObject)aTrunkParticipant[i];
                            if (trunkAct.IsActive)
                            {
                                diff = Un[i] - ustartOut[i + 1];
                                if (diff < deviation)
                                {
                                    pass = true;
                                }
                                else
                                {
                                    pass = false;
                                    break;
                                }
                            }
                        }
                    }
                    if (pass)
                    {
                        if ((host.ActualVoltage - ustartOut[5]) < deviation)
                        {
                            pass = true;
                        }
                        else
                        {
                            pass = false;
                        }
                    }

                    // Stores each participant's new node voltage on a fresh copy that replaces the
                    // list entry, so the next ComputeItp starts from these voltages. Only the
                    // fields listed here carry over to the copy.
                    for (int i = 0; i < aTrunkParticipant.Count; i++)
                    {
                        TrunkParticipantsObject trunkAct = (TrunkParticipantsObject)aTrunkParticipant[i];
                        TrunkParticipantsObject trunkParticipant = new TrunkParticipantsObject();
                        trunkParticipant.ActualCurrent = trunkAct.ActualCurrent;
                        trunkParticipant.ActualVoltage = trunkAct.ActualVoltage;
                        trunkParticipant.Description = trunkAct.Description;
                        trunkParticipant.InternalIndex = trunkAct.InternalIndex;
                        trunkParticipant.IsActive = trunkAct.IsActive;
                        trunkParticipant.IsDiDoBox = trunkAct.IsDiDoBox;
                        trunkParticipant.NrSpur = trunkAct.NrSpur;
                        trunkParticipant.SumCurrentIs = trunkAct.SumCurrentIs;
                        trunkParticipant.TagName = trunkAct.TagName;
                        trunkParticipant.Terminator = trunkAct.Terminator;
                        trunkParticipant.Type = trunkAct.Type;
                        trunkParticipant.UtpMin = trunkAct.UtpMin;
                        if (trunkParticipant.IsActive)
                        {
                            trunkParticipant.ActualVoltage = ustartOut[i+1];
                        }
                        else
                        {
                            trunkParticipant.ActualVoltage = 0;
                        }
                        aTrunkParticipant.RemoveAt(i);
                        aTrunkParticipant.Insert(i, trunkParticipant);
                    }//for (int i = 0; i < aTrunkParticipant.Count; i++)
                }//while (!pass)

                // After the loop, the supply current is the sum of the active participant
                // currents, plus the host current only in FF topology; CheckOutputData later
                // scales these currents to mA.
                powerSupply.ActualVoltage = ustartOut[0];
                powerSupply.ActualCurrent = 0;
                host.ActualCurrent = (host.Redundant ? 2 * host.OperatingCurrent : host.OperatingCurrent) * deviation;
                for (int i = 0; i < aTrunkParticipant.Count; i++)
                {
                    TrunkParticipantsObject trunkParticipant = (TrunkParticipantsObject)aTrunkParticipant[i];
                    if (trunkParticipant.IsActive)
                    {
                        powerSupply.ActualCurrent = powerSupply.ActualCurrent + In[i];
                    }
                }
                if (Topology.ToLower() == "FF".ToLower())
                {
                    powerSupply.ActualCurrent = powerSupply.ActualCurrent + host.ActualCurrent;
                }
                host.ActualVoltage = ustartOut[5];
                aHost.RemoveAt(0);
                aHost.Insert(0, host);
                aPowerSupply.RemoveAt(0);
                aPowerSupply.Insert(0, powerSupply);
            }//if(aCableFragment != null && aFieldDevice != null && aHost != null && aPowerSupply != null && aSegmentLabel != null && aTrunkParticipant != null && aCableFragment.Count > 0 && aFieldDevice.Count>0 && aHost.Count>0 && aPowerSupply.Count>0 && aSegmentLabel.Count>0 && aTrunkParticipant.Count > 0)
        }

        /// <summary>
        /// For each active trunk participant, computes the voltage at each of its twelve spurs from
        /// the trunk voltage using that participant's Us constants, then the voltage at the device
        /// after the spur cable drop. Inactive devices get 0; spurs of inactive participants are
        /// left as ClearOutputParameters set them.
        /// </summary>
        private void ComputeOutputVoltage()
        {
            if (aSegmentLabel != null && aConstantsUs != null && aTrunkParticipant != null && aFieldDevice != null && aConstantsUs != null
                && aSegmentLabel.Count > 0 && aConstantsUs.Count > 0 && aTrunkParticipant.Count > 0 && aFieldDevice.Count > 0 && aConstantsUs.Count > 0)
            {
                // Only the first segment label's maximum temperature is used for the spur cable
                // correction.
                SegmentLabelObject segment = (SegmentLabelObject)aSegmentLabel[0];
                for (int j = 0; j < aTrunkParticipant.Count; j++)
                {
                    // Assumes aConstantsUs holds one entry per trunk participant in the same
                    // order.
                    UsEquationConstants constUs = (UsEquationConstants)aConstantsUs[j];
                    TrunkParticipantsObject trunk = (TrunkParticipantsObject)aTrunkParticipant[j];
                    if (trunk.IsActive)
                    {
                        for (int i = 0; i < MaxCountOfSpursInTP; i++)
                        {
                            int index = j * MaxCountOfSpursInTP + i;
                            FieldDeviceObject fDev = (FieldDeviceObject)aFieldDevice[index];
                            // The device is rebuilt as a copy with only the listed fields, and
                            // that copy replaces the entry.
                            FieldDeviceObject fdevLoc = new FieldDeviceObject();
                            fdevLoc.Activate = fDev.Activate;
                            fdevLoc.TagName = fDev.TagName;
                            fdevLoc.SpurCableType = fDev.SpurCableType;
                            fdevLoc.OperatingCurrent = fDev.OperatingCurrent;
                            fdevLoc.SpurCableLength = fDev.SpurCableLength;
                            fdevLoc.VoltageUf = fDev.VoltageUf;
                            fdevLoc.VoltageUs = fDev.VoltageUs;
                            fdevLoc.Visible = fDev.Visible;
                            if (fdevLoc.Activate)
                            {
                                fdevLoc.VoltageUs = constUs.ConstantA * trunk.ActualVoltage + constUs.ConstantK * constUs.ConstantUk - constUs.ConstantB * fdevLoc.OperatingCurrent * deviation * constUs.ConstantRk;
                                // Spur resistance = length × type × 0.001 × (1 + (Tmax − 20) ×
                                // 0.004). For example, length 100, type 50 and Tmax 60 give 5 ×
                                // 1.16 = 5.8, and 20 mA then drops 5.8 × 0.02 = 0.116 from Us to
                                // Uf.
                                fdevLoc.SpurCableResistance =
                                    fdevLoc.SpurCableLength * fdevLoc.SpurCableType * deviation * (1 + (segment.MaxAvailableTemperature - 20) * 0.004);
                                fdevLoc.VoltageUf = fdevLoc.VoltageUs - fdevLoc.SpurCableResistance * (fdevLoc.OperatingCurrent * deviation);
                            }
                            else
                            {
                                fdevLoc.VoltageUf = 0;
                                fdevLoc.VoltageUs = 0;
                            }
                            aFieldDevice.RemoveAt(j * MaxCountOfSpursInTP + i);
                            aFieldDevice.Insert(j * MaxCountOfSpursInTP + i, fdevLoc);
                        }
                    }//if (trunk.IsActive)
                }//  for(int j = 0; j < aTrunkParticipant.Count; j++)
            }
        }

        /// <summary>
        /// Computes the input current of trunk participants 0 to 3 from their input voltages in Un
        /// and fills In, so it needs at least four participants and four Itp constants entries. It
        /// returns false at the first active participant that is below UtpMin or has no real
        /// solution; participants after it are not processed in this call.
        /// </summary>
        private bool ComputeItp()
        {
            bool ret = true;
            if (aConstantsItp != null && aTrunkParticipant != null && aFieldDevice != null
                && aConstantsItp.Count > 0 && aTrunkParticipant.Count > 0 && aFieldDevice.Count > 0)
            {
                for (int i = 0; i < 4; i++)
                {
                    ItpEqautionConstants constAtp = (ItpEqautionConstants)aConstantsItp[i];
                    TrunkParticipantsObject trunkPar = (TrunkParticipantsObject)aTrunkParticipant[i];
                    // Works on a copy that replaces the list entry, so the results replace the
                    // stored participant.
                    TrunkParticipantsObject trunk = new TrunkParticipantsObject();
                    trunk.ActualCurrent = trunkPar.ActualCurrent;
                    trunk.ActualVoltage = trunkPar.ActualVoltage;
                    trunk.Description = trunkPar.Description;
                    trunk.InternalIndex = trunkPar.InternalIndex;
                    trunk.IsActive = trunkPar.IsActive;
                    trunk.IsDiDoBox = trunkPar.IsDiDoBox;
                    trunk.NrSpur = trunkPar.NrSpur;
                    trunk.SumCurrentIs = trunkPar.SumCurrentIs;
                    trunk.TagName = trunkPar.TagName;
                    trunk.Terminator = trunkPar.Terminator;
                    trunk.Type = trunkPar.Type;
                    trunk.UtpMin = trunkPar.UtpMin;
                    if (trunk.IsActive)
                    {
                        if (Un[i] >= trunk.UtpMin)
                        {
                            // The secondary current starts from a fixed part from the constants.
                            // In short-circuit mode every visible spur adds its current (the
                            // shorted one carries 50 mA, set by Calculate); otherwise only
                            // activated spurs add theirs. Only the first NrSpur spurs are
                            // considered.
                            trunk.SumCurrentIs = constAtp.SumOfCurrent;
                            for (int j = 0; j < trunk.NrSpur; j++)
                            {
                                FieldDeviceObject fDev = (FieldDeviceObject)aFieldDevice[i * MaxCountOfSpursInTP + j];
                                if (fDev.Visible && spurShortCircuit)
                                {
                                    trunk.SumCurrentIs = trunk.SumCurrentIs + fDev.OperatingCurrent * deviation;
                                }
                                else if (fDev.Activate)
                                {
                                    trunk.SumCurrentIs = trunk.SumCurrentIs + fDev.OperatingCurrent * deviation;
                                }
                            }
                            // Rounding to three decimals through RoundDouble; for example, 0.1234
                            // becomes 0.123 and 0.1235 becomes 0.124.
                            trunk.SumCurrentIs = RoundDouble(trunk.SumCurrentIs, 3);

                            // u_c is the secondary power taken at the fixed voltage terms, (Is +
                            // Ibias)·(Usek + Udrop); adding (Is + Ibias)²·Rsec gives the total
                            // secondary power P.
                            double u_c = RoundDouble((trunk.SumCurrentIs + constAtp.ConstantIBiasSek) * (constAtp.ConstantUSek + constAtp.ConstantUDropSek), 3);
                            double secondaryPower = RoundDouble(Math.Pow((trunk.SumCurrentIs + constAtp.ConstantIBiasSek), 2), 3) * constAtp.ConstantRSec + u_c;

                            // Discriminant of the quadratic in the primary current: (U − Udrop)² −
                            // (4/K)·Rpr·P. If it is negative, the trunk voltage is too low to
                            // deliver the demanded secondary power.
                            double Diskr = Math.Pow((Un[i] - constAtp.ConstantUDropPrim), 2) - (4 / constAtp.ConstantK) * constAtp.ConstantRPr * secondaryPower;
                            // a is the input voltage left after the fixed primary drop; the
                            // primary current is the smaller root, (A / 2Rpr)·(a − √D).
                            double a = Un[i] - constAtp.ConstantUDropPrim;

                            if (Diskr >= 0)
                            {
                                double tmpSqrt = RoundDouble(Math.Pow(Diskr, 0.5), 3);
                                double ic_1 = RoundDouble(((constAtp.ConstantA / (2 * constAtp.ConstantRPr)) * (a - tmpSqrt)), 3);
                                // Total input current = primary bias + the root ic_1 + B times the
                                // secondary current.
                                trunk.ActualCurrent = RoundDouble((constAtp.ConstantIBiasPrim + ic_1 + constAtp.ConstantB * trunk.SumCurrentIs), 3);
                            }
                            else
                            {
                                // On a failure, the copy's voltage is zeroed while its current
                                // stays the copied previous value, and that previous value is also
                                // what goes into In below.
                                trunk.ActualVoltage = 0;
                                ret = false;
                            }
                        }//if (Un[i] >= trunk.UtpMin)
                        else
                        {
                            trunk.ActualVoltage = 0;
                            ret = false;
                        }
                    }
                    else//if (trunk.IsActive)
                    {
                        // An inactive participant contributes 0 to In and therefore to every sum
                        // in ComputeSumOutputCurrent.
                        trunk.ActualCurrent = 0;
                        trunk.ActualVoltage = 0;
                    }//else
                    In[i] = trunk.ActualCurrent;
                    aTrunkParticipant.RemoveAt(i);
                    aTrunkParticipant.Insert(i, trunk);
                    if (!ret)
                    {
                        break;
                    }
                }// for (int i = 0; i < 4; i++)
            }
            return ret;
        }
        
        /// <summary>
        /// Computes each cable fragment's resistance with the temperature factor 1 + (Tmax − 20) ×
        /// 0.004 and stores it rounded to two decimals in Rn. For example, length 500, type 44 and
        /// Tmax 20 give 500 × 0.044 × 1 = 22.0. Fragments 0 and 1 always count; fragment i ≥ 2
        /// counts only when participant i − 1 is active, and otherwise it gets 0.
        /// </summary>
        private void ComputeRn()
        {
            if (aSegmentLabel != null && aCableFragment != null && aTrunkParticipant != null && aSegmentLabel.Count > 0 && aCableFragment.Count > 0 && aTrunkParticipant.Count > 0)
            {
                SegmentLabelObject segment = (SegmentLabelObject)aSegmentLabel[0];
                for (int i = 0; i < aCableFragment.Count; i++)
                {
                    CableFragmentObject cable = (CableFragmentObject)aCableFragment[i];
                    CableFragmentObject cableFrag = new CableFragmentObject();
                    cableFrag.Length = cable.Length;
                    // Type is scaled down by 0.001 only to compute the resistance and is
                    // multiplied by 1000 again before the copy is stored.
                    cableFrag.Type = cable.Type * deviation;
                    double tempTanAlfa = 1 + (segment.MaxAvailableTemperature - 20) * 0.004;
                    cableFrag.Resistance = cableFrag.Length * cableFrag.Type * tempTanAlfa;
                    if (i > 1)
                    {
                        TrunkParticipantsObject trAct = (TrunkParticipantsObject)aTrunkParticipant[i - 1];
                        if (trAct.IsActive)
                        {
                            Rn[i] = RoundDouble(cableFrag.Resistance, 2);
                        }
                        else
                        {
                            Rn[i] = 0;
                            cableFrag.Resistance = 0;
                        }
                    }
                    else
                    {
                        Rn[i] = RoundDouble(cableFrag.Resistance, 2);
                    }
                    cableFrag.Type = cableFrag.Type * 1000;
                    // The copy, which does not carry the error list, replaces the entry; an
                    // inactive downstream fragment is also stored with resistance 0.
                    aCableFragment.RemoveAt(i);
                    aCableFragment.Insert(i, cableFrag);
                }// for (int i = 0; i < aCableFragment.Count; i++)
            }//if (aSegmentLabel != null && aCableFragment != null && aTrunkParticipant != null && aSegmentLabel.Count > 0 && aCableFragment.Count > 0 && aTrunkParticipant.Count > 0)
        }
        #endregion //Compute Section

        #region Clear Section

        /// <summary>
        /// Resets every computed value and error list before a run. Host and power supply are
        /// modified in place. Trunk participants and field devices are replaced by copies. Inactive
        /// field devices get zero cable type, current and length, so later sums over all twelve
        /// spurs see 0 for them.
        /// </summary>
        private void ClearOutputParameters()
        {
            if (aHost != null && aPowerSupply != null && aTrunkParticipant != null && aFieldDevice != null
                && aHost.Count > 0 && aPowerSupply.Count > 0 && aTrunkParticipant.Count > 0 && aFieldDevice.Count > 0)
            {
                HostObject host = (HostObject)aHost[0];
                host.ActualCurrent = 0;
                host.ActualVoltage = 0;
                host.HostError.Clear();
                aHost.RemoveAt(0);
                aHost.Insert(0, host);

                PowerSupplyObject powerSupply = (PowerSupplyObject)aPowerSupply[0];
                powerSupply.ActualCurrent = 0;
                powerSupply.ActualVoltage = 0;
                powerSupply.PowerSupplyError.Clear();
                aPowerSupply.RemoveAt(0);
                aPowerSupply.Insert(0, powerSupply);

                for (int i = 0; i < aTrunkParticipant.Count; i++)
                {
                    TrunkParticipantsObject trunkAct = (TrunkParticipantsObject)aTrunkParticipant[i];
                    TrunkParticipantsObject trunk = new TrunkParticipantsObject();
                    trunk.ActualCurrent = 0;
                    trunk.ActualVoltage = 0;
                    trunk.Description = trunkAct.Description;
                    trunk.InternalIndex = trunkAct.InternalIndex;
                    trunk.IsActive = trunkAct.IsActive;
                    trunk.IsDiDoBox = trunkAct.IsDiDoBox;
                    trunk.NrSpur = trunkAct.NrSpur;
                    // A DiDo box keeps its SumCurrentIs across runs; for any other participant it
                    // is zeroed and recomputed by ComputeItp.
                    if (!trunk.IsDiDoBox)
                    {
                        trunk.SumCurrentIs = 0;
                    }
                    trunk.TagName = trunkAct.TagName;
                    trunk.Terminator = trunkAct.Terminator;
                    // Clears the error list of the fresh copy; the errors recorded on the old
                    // object are dropped along with it.
                    trunk.TrunkParticipantsError.Clear();
                    trunk.Type = trunkAct.Type;
                    trunk.UtpMin = trunkAct.UtpMin;
                    aTrunkParticipant.RemoveAt(i);
                    aTrunkParticipant.Insert(i, trunk);
                }

                // Fragment errors are cleared in place, since fragments are not copied here.
                for (int i = 0; i < aCableFragment.Count; i++)
                {
                    ((CableFragmentObject)aCableFragment[i]).CableFragmentError.Clear();
                }

                for (int i = 0; i < aFieldDevice.Count; i++)
                {
                    FieldDeviceObject fdevAct = (FieldDeviceObject)aFieldDevice[i];
                    FieldDeviceObject fdev = new FieldDeviceObject();
                    fdev.Visible = fdevAct.Visible;
                    fdev.TagName = fdevAct.TagName;
                    fdev.Activate = fdevAct.Activate;
                    if (fdev.Activate)
                    {
                        fdev.SpurCableType = fdevAct.SpurCableType;
                        fdev.OperatingCurrent = fdevAct.OperatingCurrent;
                        fdev.SpurCableLength = fdevAct.SpurCableLength;
                    }
                    else
                    {
                        fdev.SpurCableType = 0;
                        fdev.OperatingCurrent = 0;
                        fdev.SpurCableLength = 0;
                    }
                    fdev.VoltageUf = 0;
                    fdev.VoltageUs = 0;
                    aFieldDevice.RemoveAt(i);
                    aFieldDevice.Insert(i, fdev);
                }
            }
        }

        #endregion Clear Section

        #endregion //Iteration Section

        /// <summary>
        /// Runs one full calculation. It resets FoundError and clears the outputs, then checks the
        /// inputs. It then computes either the normal case or, in short-circuit mode, each visible
        /// spur shorted in turn followed by a final pass. On success it finishes with the reserve
        /// current of each trunk participant. If any of the segment, trunk or field device lists is
        /// null or empty, nothing happens and FoundError stays false.
        /// </summary>
        public void Calculate()
        {
            bool activeTP = false;
            double FDCurrent = 0;
            errorValue = false;
            if (aSegmentLabel != null && aTrunkParticipant != null && aFieldDevice != null
                 && aSegmentLabel.Count > 0 && aTrunkParticipant.Count > 0 && aFieldDevice.Count > 0)
            {
                ClearOutputParameters();
                if (CheckInputDataRanges())
                {
                    for (int i = 0; i < aTrunkParticipant.Count; i++)
                    {
                        TrunkParticipantsObject trunk = (TrunkParticipantsObject)aTrunkParticipant[i];
                        // A participant counts as active here if its Type is anything other than
                        // "not active" (case-insensitive); the IsActive flag is not consulted at
                        // this point.
                        if (trunk.Type.ToLower() != "not active".ToLower())
                        {
                            activeTP = true;
                        }
                    }
                    SegmentLabelObject segment = (SegmentLabelObject)aSegmentLabel[0];
                    if (activeTP)
                    {
                        // This status is provisional; CheckOutputData overwrites it with OK or
                        // ERROR whenever a computation runs.
                        segment.FieldbusSegment = "OK";
                    }
                    else
                    {
                        // With no active participant, no computation runs, FoundError stays false,
                        // and the reserve calculation still runs; the segment keeps the WARNING
                        // status.
                        segment.SegmentLabelError.Add(ErrorsEnum.tmSegmentNoTPActive);
                        segment.FieldbusSegment = "WARNING";
                    }
                    // Compared case-insensitively with "yes"; any other value selects normal mode.
                    if (segment.SpurShortCircuitChecking.ToLower() == "Yes".ToLower())
                    {
                        spurShortCircuit = true;
                    }
                    else
                    {
                        spurShortCircuit = false;
                    }
                    aSegmentLabel.RemoveAt(0);
                    aSegmentLabel.Insert(0, segment);

                    // Normal mode: one iteration, one output voltage pass and one check. On a
                    // failed check, AROSC warnings are stripped and the method returns.
                    if (activeTP && !spurShortCircuit)
                    {
                        IterationAlgorithm();
                        ComputeOutputVoltage();
                        if (!CheckOutputData())
                        {
                            errorValue = true;
                            RemoveAllWarnings();
                            return;
                        }
                    }// if activeTP&&!spurShortCircuit
                    // Short-circuit mode: each visible spur in turn gets 50 mA, the iteration
                    // runs, the device's own current is restored, and the outputs are computed and
                    // checked. The first failing scenario ends the run with FoundError set.
                    if (activeTP && spurShortCircuit)
                    {
                        for (int i = 0; i < aFieldDevice.Count; i++)
                        {
                            FieldDeviceObject fdevice = (FieldDeviceObject)aFieldDevice[i];
                            if (fdevice.Visible)
                            {
                                // shortedFDIndex tells CheckOutputData which spur carries the 50 mA
                                // short. It keeps the last visible index after the loop.
                                shortedFDIndex = i;
                                FieldDeviceObject fdivel = new FieldDeviceObject();
                                fdivel.Activate = fdevice.Activate;
                                fdivel.TagName = fdevice.TagName;
                                fdivel.SpurCableType = fdevice.SpurCableType;
                                // The device's real current is saved so it can be put back after
                                // the iteration with the short.
                                FDCurrent = fdevice.OperatingCurrent;
                                fdivel.OperatingCurrent = 50;
                                fdivel.SpurCableLength = fdevice.SpurCableLength;
                                fdivel.VoltageUf = 0;
                                fdivel.VoltageUs = 0;
                                fdivel.Visible = fdevice.Visible;
                                aFieldDevice.RemoveAt(i);
                                aFieldDevice.Insert(i, fdivel);
                                IterationAlgorithm();
                                // IterationAlgorithm does not replace field devices, so this reads
                                // back the same object inserted just before.
                                FieldDeviceObject fdivel2 = (FieldDeviceObject)aFieldDevice[i];
                                FieldDeviceObject fdivelout = new FieldDeviceObject();
                                fdivelout.Activate = fdivel2.Activate;
                                fdivelout.TagName = fdivel2.TagName;
                                fdivelout.SpurCableType = fdivel2.SpurCableType;
                                fdivelout.OperatingCurrent = FDCurrent;
                                fdivelout.SpurCableLength = fdivel2.SpurCableLength;
                                fdivelout.VoltageUf = fdivel2.VoltageUf;
                                fdivelout.VoltageUs = fdivel2.VoltageUs;
                                fdivelout.Visible = fdivel2.Visible;
                                // The copy shares the error list object rather than receiving a
                                // new one.
                                fdivelout.FieldDeviceError = fdivel2.FieldDeviceError;
                                aFieldDevice.RemoveAt(i);
                                aFieldDevice.Insert(i, fdivelout);
                                // The spur voltages are computed after the real current is
                                // restored, on top of the trunk voltages produced under the short.
                                ComputeOutputVoltage();
                                if (!CheckOutputData())
                                {
                                    errorValue = true;
                                    RemoveAllWarnings();
                                    return;
                                }
                            }//if (fdevice.Visible)
                        }//for (int i = 0; i < aFieldDevice.Count; i++)
                        // Final pass after all scenarios. shortedFDIndex still points at the last
                        // visible spur, so CheckOutputData counts 50 for that spur in the trunk
                        // sum. A failure here sets FoundError without removing warnings.
                        IterationAlgorithm();
                        ComputeOutputVoltage();
                        if (!CheckOutputData())
                        {
                            errorValue = true;
                        }
                    }
                    if (!errorValue)
                    {
                        // The reserve current is computed only when every check passed.
                        CalculateAvailableSumCurrentFD();
                    }
                    else
                    {
                        return;
                    }
                }//if(CheckInputDataRanges())
                else
                {
                    // A range failure marks the segment ERROR and sets FoundError without
                    // computing anything.
                    SegmentLabelObject segment = (SegmentLabelObject)aSegmentLabel[0];
                    segment.FieldbusSegment = "ERROR";
                    errorValue = true;
                    aSegmentLabel.RemoveAt(0);
                    aSegmentLabel.Insert(0, segment);
                }
            }
        }

        /// <summary>
        /// Removes tmAROSCLessThan10 entries from each trunk participant's error list; it is called
        /// on the error paths of Calculate and always returns true.
        /// </summary>
        protected bool RemoveAllWarnings()
        {
            for (int i = 0; i < aTrunkParticipant.Count; i++)
            {
                TrunkParticipantsObject trunkP = (TrunkParticipantsObject)aTrunkParticipant[i];
                    for (int j = 0; j < trunkP.TrunkParticipantsError.Count; j++)
                    {
                        if ((ErrorsEnum)trunkP.TrunkParticipantsError[j] == ErrorsEnum.tmAROSCLessThan10)
                        {
                            trunkP.TrunkParticipantsError.RemoveAt(j);
                        }
                    }
            }
            return(true);
        }

        /// <summary>
        /// For active participants of the two types named below, computes the reserve current left
        /// for the spurs and stores it as AROSCValue. When the participant's AROSCState then
        /// reports a warning, it adds tmAROSCLessThan10. Each participant is replaced by a copy
        /// carrying only the listed fields. It always returns true.
        /// </summary>
        protected bool CalculateAvailableSumCurrentFD()
        {
            if (aSegmentLabel != null && aHost != null && aPowerSupply != null && aTrunkParticipant != null && aFieldDevice != null
                && aSegmentLabel.Count > 0 && aHost.Count > 0 && aPowerSupply.Count > 0 && aTrunkParticipant.Count > 0 && aFieldDevice.Count > 0)
            {
                for (int i = 0; i < aTrunkParticipant.Count; i++)
                {
                    TrunkParticipantsObject trunk = (TrunkParticipantsObject)aTrunkParticipant[i];
                    TrunkParticipantsObject trunkP = new TrunkParticipantsObject();
                    trunkP.ActualCurrent = trunk.ActualCurrent;
                    trunkP.ActualVoltage = trunk.ActualVoltage;
                    trunkP.Description = trunk.Description;
                    trunkP.InternalIndex = trunk.InternalIndex;
                    trunkP.IsActive = trunk.IsActive;
                    trunkP.IsDiDoBox = trunk.IsDiDoBox;
                    trunkP.NrSpur = trunk.NrSpur;
                    trunkP.SumCurrentIs = trunk.SumCurrentIs;
                    trunkP.TagName = trunk.TagName;
                    trunkP.Terminator = trunk.Terminator;
                    trunkP.Type = trunk.Type;
                    trunkP.UtpMin = trunk.UtpMin;
                    if (trunkP.IsActive)
                    {
                        if (trunkP.Type.ToLower() == TrunkParticipantsObject.Type_9411_21_2_41.ToLower() ||
                            trunkP.Type.ToLower() == TrunkParticipantsObject.Type_9411_24_2_41.ToLower())
                        {
                            double sumCurrent = 0.0;
                            // Reserve and smallestCurrent start at 190; smallestCurrent stays 190
                            // if no spur qualifies for it.
                            double reserve = 190;
                            double smallestCurrent = 190;
                            // Sums all twelve spur currents of participant i regardless of NrSpur;
                            // inactive spurs are 0 after ClearOutputParameters.
                            for (int j = i * MaxCountOfSpursInTP; j < i * MaxCountOfSpursInTP + MaxCountOfSpursInTP; j++)
                            {
                                FieldDeviceObject fdev = (FieldDeviceObject)aFieldDevice[j];
                                if (spurShortCircuit)
                                {
                                    // In short-circuit mode the smallest current is taken over
                                    // spurs 0 to 6 regardless of activation, and over spur 7 only
                                    // if it is activated.
                                    if (j < i * MaxCountOfSpursInTP + 7)
                                    {
                                        if (fdev.OperatingCurrent < smallestCurrent)
                                        {
                                            smallestCurrent = fdev.OperatingCurrent;
                                        }
                                    }
                                    if (j == i * MaxCountOfSpursInTP + 7 && fdev.Activate)
                                    {
                                        if (fdev.OperatingCurrent < smallestCurrent)
                                        {
                                            smallestCurrent = fdev.OperatingCurrent;
                                        }
                                    }
                                }
                                sumCurrent += fdev.OperatingCurrent;
                            }
                            if (!spurShortCircuit)
                            {
                                // Normal mode: reserve = 160 − sum; for example, spurs at 20, 20
                                // and 15 with the rest 0 give 160 − 55 = 105.
                                reserve = 160 - sumCurrent;
                            }
                            else
                            {
                                // Short-circuit mode: the smallest spur is replaced by the 50 mA
                                // short. For example, three spurs at 20 with spurs 3 to 6 at 0
                                // make the smallest 0, so the sum becomes 60 − 0 + 50 = 110 and
                                // the reserve 190 − 110 = 80.
                                sumCurrent -= smallestCurrent;
                                sumCurrent += 50;
                                reserve = 190 - sumCurrent;
                                FieldDeviceObject fdev1 = (FieldDeviceObject)aFieldDevice[i * MaxCountOfSpursInTP + 6];
                                FieldDeviceObject fdev2 = (FieldDeviceObject)aFieldDevice[i * MaxCountOfSpursInTP + 7];
                                // When spur 6 is activated, spur 7 is not, and the reserve is
                                // below the smallest current, the reserve is forced to −1.
                                if (fdev1.Activate && !fdev2.Activate && reserve < smallestCurrent)
                                {
                                    reserve = -1;
                                }
                            }
                            trunkP.AROSCValue = reserve;
                            if (trunkP.AROSCState == AROSCStateEnum.aroscWarning)
                            {
                                trunkP.TrunkParticipantsError.Add(ErrorsEnum.tmAROSCLessThan10);
                            }
                        }
                    }
                    aTrunkParticipant.RemoveAt(i);
                    aTrunkParticipant.Insert(i, trunkP);
                }
            }
            return(true);
        }

        /// <summary>
        /// Validates the computed results, adds error codes to the affected objects, sets the
        /// segment status to OK or ERROR, and returns false if any limit is broken. Trunk, host and
        /// power supply currents are multiplied by 1000 in place, so each call must follow a fresh
        /// IterationAlgorithm run or these values would be scaled twice.
        /// </summary>
        public bool CheckOutputData()
        {
            bool ret = true;
            int count = 0, effCount = 0;
            bool spurLengthError = false;
            if (aSegmentLabel != null && aHost != null && aPowerSupply != null && aTrunkParticipant != null && aFieldDevice != null && aSegmentLabel.Count > 0 && aHost.Count > 0 && aPowerSupply.Count > 0 && aTrunkParticipant.Count > 0 && aFieldDevice.Count > 0)
            {
                for (int i = 0; i < aTrunkParticipant.Count; i++)
                {
                    TrunkParticipantsObject trunkAct = (TrunkParticipantsObject)aTrunkParticipant[i];
                    TrunkParticipantsObject trunk = new TrunkParticipantsObject();
                    trunk.ActualCurrent = trunkAct.ActualCurrent * 1000; //Convert to [mA]
                    trunk.ActualVoltage = trunkAct.ActualVoltage;
                    trunk.Description = trunkAct.Description;
                    trunk.InternalIndex = trunkAct.InternalIndex;
                    trunk.IsActive = trunkAct.IsActive;
                    trunk.IsDiDoBox = trunkAct.IsDiDoBox;
                    trunk.NrSpur = trunkAct.NrSpur;
                    trunk.SumCurrentIs = trunkAct.SumCurrentIs;
                    trunk.TagName = trunkAct.TagName;
                    trunk.Terminator = trunkAct.Terminator;
                    trunk.Type = trunkAct.Type;
                    trunk.UtpMin = trunkAct.UtpMin;
                    if (trunk.IsActive)
                    {
                        // Only the two participant types named here get the sum check over their
                        // twelve spurs: 160 in normal mode and 190 in short-circuit mode, with a
                        // tolerance of 0.01. For example, a sum of 160.005 passes and 160.02
                        // fails.
                        if (trunk.Type.ToLower() == TrunkParticipantsObject.Type_9411_21_2_41.ToLower() || trunk.Type.ToLower() == TrunkParticipantsObject.Type_9411_24_2_41.ToLower())
                        {
                            double sumCurrent = 0;
                            for (int j = i * MaxCountOfSpursInTP; j < i * MaxCountOfSpursInTP + MaxCountOfSpursInTP; j++)
                            {
                                FieldDeviceObject fdevice = (FieldDeviceObject)aFieldDevice[j];
                                // The shorted spur is charged 50 here in place of its restored
                                // real current.
                                if (spurShortCircuit && (j == shortedFDIndex))
                                {
                                    sumCurrent += 50;
                                }
                                else
                                {
                                    sumCurrent += fdevice.OperatingCurrent;
                                }
                            }
                            if (spurShortCircuit)
                            {
                                if (sumCurrent - 190 > 0.01)
                                {
                                    trunk.TrunkParticipantsError.Add(ErrorsEnum.tmCheckTrunkExceedSumError190);
                                    ret = false;
                                }
                            }
                            else
                            {
                                if (sumCurrent - 160 > 0.01)
                                {
                                    trunk.TrunkParticipantsError.Add(ErrorsEnum.tmCheckTrunkExceedSumError);
                                    ret = false;
                                }
                            }
                        }
                        // Checks the participant's input voltage against its own minimum; the
                        // error code differs only by mode.
                        if (trunk.ActualVoltage < trunk.UtpMin)
                        {
                            if (spurShortCircuit)
                            {
                                trunk.TrunkParticipantsError.Add(ErrorsEnum.tmCheckTrunkUndervoltageError);
                            }
                            else
                            {
                                trunk.TrunkParticipantsError.Add(ErrorsEnum.tmTrunkUndervoltageError);
                            }
                            ret = false;
                        }
                        // Active DiDo boxes are counted because in FF topology they add to the
                        // device count used for the spur length limit.
                        if (trunk.IsDiDoBox)
                        {
                            count++;
                        }
                    }
                    aTrunkParticipant.RemoveAt(i);
                    aTrunkParticipant.Insert(i, trunk);
                }
                HostObject hostAct = (HostObject)aHost[0];
                // The host current goes from the iteration's unit to mA, to match NominalCurrent
                // and the trunk currents in the sum below.
                hostAct.ActualCurrent *= 1000;
                if (Topology.ToLower() == "FF".ToLower())
                {
                    if (hostAct.ActualVoltage < hostAct.UtpMin)
                    {
                        if (spurShortCircuit)
                        {
                            hostAct.HostError.Add(ErrorsEnum.tmCheckTrunkUndervoltageError);
                        }
                        else
                        {
                            hostAct.HostError.Add(ErrorsEnum.tmTrunkUndervoltageError);
                        }
                        ret = false;
                    }
                }
                aHost.RemoveAt(0);
                aHost.Insert(0, hostAct);

                SegmentLabelObject segment = (SegmentLabelObject)aSegmentLabel[0];

                // effCount is the number of activated field devices over all participants.
                for (int i = 0; i < aFieldDevice.Count; i++)
                {
                    FieldDeviceObject fdev = (FieldDeviceObject)aFieldDevice[i];
                    if (fdev.Activate)
                    {
                        effCount++;
                    }
                }
                // Default Spur Maximal Length:
                int spurLength = 120;
                for (int i = 0; i < aFieldDevice.Count; i++)
                {
                    FieldDeviceObject fdevAct = (FieldDeviceObject)aFieldDevice[i];
                    FieldDeviceObject fdev = new FieldDeviceObject();
                    fdev.Activate = fdevAct.Activate;
                    fdev.TagName = fdevAct.TagName;
                    fdev.SpurCableType = fdevAct.SpurCableType;
                    fdev.OperatingCurrent = fdevAct.OperatingCurrent;
                    fdev.SpurCableLength = fdevAct.SpurCableLength;
                    fdev.VoltageUf = fdevAct.VoltageUf;
                    fdev.VoltageUs = fdevAct.VoltageUs;
                    fdev.Visible = fdevAct.Visible;
                    // Only activated devices are checked and replaced; inactive ones stay as they
                    // are.
                    if (fdev.Activate)
                    {
                        if (fdev.VoltageUf < segment.DefaultFieldDeviceMinVoltage)
                        {
                            if (spurShortCircuit)
                            {
                                fdev.FieldDeviceError.Add(ErrorsEnum.tmCheckSpurUndervoltageError);
                                ret = false;
                            }
                            else if (!spurShortCircuit)
                            {
                                fdev.FieldDeviceError.Add(ErrorsEnum.tmSpurUndervoltageError);
                                ret = false;
                            }
                        }
                        // Current limits are checked in order: above 40 is overcurrent, exactly 0
                        // means no device connected, below 9 is undercurrent.
                        if (fdev.OperatingCurrent > 40)
                        {
                            if (spurShortCircuit)
                            {
                                fdev.FieldDeviceError.Add(ErrorsEnum.tmCheckSpurOvercurrentError);
                            }
                            else
                            {
                                fdev.FieldDeviceError.Add(ErrorsEnum.tmSpurOvercurrentError);
                            }
                            ret = false;
                        }
                        else if(fdev.OperatingCurrent ==0)
                        {
                            if(spurShortCircuit)
                            {
                                fdev.FieldDeviceError.Add(ErrorsEnum.tmCheckNoFieldDeviceConnected);
                            }
                            else{
                                fdev.FieldDeviceError.Add(ErrorsEnum.tmNoFieldDeviceConnected);
                            }
                            ret = false;
                        }
                        else if (fdev.OperatingCurrent < 9)
                        {
                            if (spurShortCircuit)
                            {
                                fdev.FieldDeviceError.Add(ErrorsEnum.tmCheckSpurUndercurrentError);
                            }
                            else
                            {
                                fdev.FieldDeviceError.Add(ErrorsEnum.tmSpurUndercurrentError);
                            }
                            ret = false;
                        }
                        // The device count is the same for every device: activated devices, plus
                        // in FF the DiDo boxes and one for a redundant host, or in PA one for a
                        // redundant power supply. For example, 10 devices, 2 DiDo boxes and a
                        // redundant host in FF give 13, so the limit is 90.
                        int deviceCount = effCount;
                        if (Topology.ToLower() == "FF".ToLower())
                        {
                            deviceCount += count;
                            if (hostAct.Redundant)
                            {
                                deviceCount++;
                            }
                        }
                        if (Topology.ToLower() == "PA".ToLower())
                        {
                            PowerSupplyObject ps = (PowerSupplyObject)aPowerSupply[0];
                            if (ps.Redundant)
                            {
                                deviceCount++;
                            }
                        }
                        // The allowed spur length shrinks as the count grows: 120 up to 11, 90 up
                        // to 13, 60 up to 17, 30 up to 23; above that, every active device gets
                        // tmFieldDeviceTooManyFieldDevices.
                        if (deviceCount > 0 && deviceCount <= 11) // from 1st to 11th instrument
                        {
                            spurLength = 120;
                            if (fdev.SpurCableLength > spurLength)
                            {
                                fdev.FieldDeviceError.Add(ErrorsEnum.tmSpurLengthExceededError);
                                spurLengthError = true;
                                ret = false;
                            }
                        }
                        else if (deviceCount > 11 && deviceCount <= 13) // from 12th to 13th instrument
                        {
                            spurLength = 90;
                            if (fdev.SpurCableLength > spurLength)
                            {
                                fdev.FieldDeviceError.Add(ErrorsEnum.tmSpurLengthExceededError);
                                spurLengthError = true;
                                ret = false;
                            }
                        }
                        else if (deviceCount > 13 && deviceCount <= 17) // from 14th to 17th instrument
                        {
                            spurLength = 60;
                            if (fdev.SpurCableLength > spurLength)
                            {
                                fdev.FieldDeviceError.Add(ErrorsEnum.tmSpurLengthExceededError);
                                spurLengthError = true;
                                ret = false;
                            }
                        }
                        else if (deviceCount > 17 && deviceCount <= 23) // from 18th to 23rd instrument
                        {
                            spurLength = 30;
                            if (fdev.SpurCableLength > spurLength)
                            {
                                fdev.FieldDeviceError.Add(ErrorsEnum.tmSpurLengthExceededError);
                                spurLengthError = true;
                                ret = false;
                            }
                        }
                        else // for more than 23rd instrument
                        {
                            fdev.FieldDeviceError.Add(ErrorsEnum.tmFieldDeviceTooManyFieldDevices);
                            spurLengthError = true;
                            ret = false;
                        }
                        aFieldDevice.RemoveAt(i);
                        aFieldDevice.Insert(i, fdev);
                    }
                }
                // In FF with an unterminated host, the first cable fragment is checked against the
                // spur length limit. That limit is whatever the last active device set, or 120 if
                // no device is active.
                if (Topology.ToLower() == "FF".ToLower() && !hostAct.Terminator)
                {
                    CableFragmentObject cFragAct = (CableFragmentObject)aCableFragment[0];
                    CableFragmentObject cFrag = new CableFragmentObject();
                    cFrag.Length = cFragAct.Length;
                    cFrag.Type = cFragAct.Type;
                    // The copy shares the fragment's error list, so the error is recorded on the
                    // same list object.
                    cFrag.CableFragmentError = cFragAct.CableFragmentError;
                    if (cFrag.Length > spurLength)
                    {
                        cFrag.CableFragmentError.Add(ErrorsEnum.tmSpurLengthExceededError);
                        spurLengthError = true;
                        ret = false;
                    }
                    aCableFragment.RemoveAt(0);
                    aCableFragment.Insert(0, cFrag);
                }

                // Active trunk currents (now in mA), plus the host current in FF, are compared
                // with the supply's nominal current.
                double segmentCurrent = 0;
                PowerSupplyObject poweSup = (PowerSupplyObject)aPowerSupply[0];
                // Scaled to mA in place, in line with the note at the top of this method.
                poweSup.ActualCurrent *= 1000;
                for (int i = 0; i < aTrunkParticipant.Count; i++)
                {
                    TrunkParticipantsObject trunk = (TrunkParticipantsObject)aTrunkParticipant[i];
                    if (trunk.IsActive)
                    {
                        segmentCurrent += trunk.ActualCurrent;
                    }
                }
                if (Topology.ToLower() == "FF".ToLower())
                {
                    segmentCurrent += hostAct.ActualCurrent;
                }
                if (segmentCurrent > poweSup.NominalCurrent)
                {
                    if (spurShortCircuit)
                    {
                        poweSup.PowerSupplyError.Add(ErrorsEnum.tmCheckTrunkOverloadError);
                    }
                    else
                    {
                        poweSup.PowerSupplyError.Add(ErrorsEnum.tmTrunkOverloadError);
                    }
                    ret = false;
                }
                aPowerSupply.RemoveAt(0);
                aPowerSupply.Insert(0, poweSup);
                // Total length is fragment 0, plus fragment i + 1 for each active participant i,
                // plus every active spur. This needs at least one trunk participant fewer than
                // fragments.
                double segmentLength = 0;
                for (int i = 0; i < aCableFragment.Count - 1; i++)
                {
                    CableFragmentObject cFrag = (CableFragmentObject)aCableFragment[i + 1];
                    TrunkParticipantsObject trunk = (TrunkParticipantsObject)aTrunkParticipant[i];
                    if (trunk.IsActive)
                    {
                        segmentLength += cFrag.Length;
                    }
                }
                CableFragmentObject cFrag1 = (CableFragmentObject)aCableFragment[0];
                segmentLength += cFrag1.Length;
                for (int i = 0; i < aFieldDevice.Count; i++)
                {
                    FieldDeviceObject fdev = (FieldDeviceObject)aFieldDevice[i];
                    if (fdev.Activate)
                    {
                        segmentLength += fdev.SpurCableLength;
                    }
                }
                // The 1900 limit is reported only when no spur length or device count error was
                // raised, so a run reports at most one kind of length error.
                if (segmentLength > 1900 && !spurLengthError)
                {
                    segment.SegmentLabelError.Add(ErrorsEnum.tmSegmentLengthExceededError);
                    ret = false;
                }
                // The status reflects every check in this call, including those on trunks, host
                // and supply.
                if (!ret)
                {
                        segment.FieldbusSegment = "ERROR";
                }
                else
                {
                    segment.FieldbusSegment = "OK";
                }
                aSegmentLabel.RemoveAt(0);
                aSegmentLabel.Insert(0, segment);
            }
            return (ret);
        }

        /// <summary>
        /// Rounds to the given number of decimals, taking a digit of 5 upward. The number is
        /// written with 15 fixed decimals, never in exponent form, and the current culture's
        /// decimal separator is looked for.
        /// </summary>
        private double RoundDouble(double number, int digits)
        {
            // F15 never uses exponent form, so the digit after the kept decimals can always be
            // found by position.
            string tempS = number.ToString("F15");
            int index = tempS.LastIndexOf(System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
            // Because F15 always yields 15 decimals, this early return happens only for 15 or more
            // digits or when the separator is not found.
            if ((tempS.Length - (index + 1)) <= digits || index == -1)
            {
                return (number);
            }
            // This takes the first digit past the kept decimals. With "1.2345" and digits 3 it is
            // "5", so the result is 1.234 + 0.001 = 1.235.
            string lastDecimal = tempS.Substring(index + digits + 1, 1);
            // With any other digit the number goes through Math.Round; for example, 2.1256 at
            // three digits has the digit 6 and becomes 2.126.
            double lastDecimalNumber = Convert.ToInt32(lastDecimal);
            double newNumber;
            // The prefix up to the kept decimals is parsed back with the current culture, matching
            // the separator found above.
            double incPart = Convert.ToDouble(tempS.Substring(0, index + digits + 1));
            if (lastDecimalNumber == 5)
            {
                newNumber = incPart + 1 / (Math.Pow(10, digits));
            }
            else
            {
                newNumber = Math.Round(number, digits);
            }
            return(newNumber);
        }

        /// <summary>
        /// Case-insensitive lookup of a type name among the catalog power supply types; null
        /// entries are skipped, and false comes back if the catalog has not filled the list.
        /// </summary>
        public bool IsAvailablePowerSupply(string powerSupplyType)
        {
            int size = PowerSupplyTypes.Count;
            for (int i = 0; i < size; i++)
            {
                PowerSupplyObject powerSupply = (PowerSupplyObject)PowerSupplyTypes[i];
                if (powerSupply != null)
                {
                    if (powerSupply.Type.ToLower() == powerSupplyType.ToLower())
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Same lookup as IsAvailablePowerSupply, over the catalog trunk participant types.
        /// </summary>
        public bool IsAvailableTrunkParticipant(string trunkParticipantType)
        {
            int size = TrunkParticipantsTypes.Count;
            for (int i = 0; i < size; i++)
            {
                TrunkParticipantsObject trunkPar = (TrunkParticipantsObject)TrunkParticipantsTypes[i];
                if (trunkPar != null)
                {
                    if (trunkPar.Type.ToLower() == trunkParticipantType.ToLower())
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion public Methods
    }
}
