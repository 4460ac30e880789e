/*
 * Runs a set of clinical quality measure standards against one patient's data and records whether
 * any of them passed. A Calculator clones the incoming standard collection when it is built. A run
 * overload then stores the app and patient containers, evaluates each CqmStandard in list order,
 * ORs their outcomes into result, and lets the collection merge and deduplicate the matched data.
 * Calculator_Small and Calculator_Smallest are reduced snapshots built by convertToSmall and
 * convertToSmallest. At each level, clearData methods drop references once they are no longer
 * needed.
 */
using VelteRix;
using AppDataContainer = normeto.libs.MU.AppDataContainer;
using System;
using normeto.opti.utilities;

namespace normeto.libs.CQM {
  public class Calculator {
    #region Properties
    public AppDataContainer AppDataCont {
      get {
        return appDataCont;
      }
    }

    public PatientDataContainer PatientDataCont {
      get {
        return patientDataCont;
      }
      set {
        patientDataCont = value;
      }
    }
    #endregion

    public int acctid;
    public CqmStandardCollection cqmStandardColl;
    protected AppDataContainer appDataCont;
    protected PatientDataContainer patientDataCont;
    public ReportingPeriod reportingPeriod;
    public EnumTypes_CQM.CqmStandard? singleStandard;
    public bool? result;

    /// <summary>
    /// Only the constructor sets this, and it sets it to true even when success is false, so
    /// callers must check the out flag themselves.
    /// </summary>
    private bool ready = false;

    /// <summary>
    /// Evaluation works on a TemplateClone of the collection, with clone ids counted up from zero,
    /// so results land on the copy and not on the caller's objects. success becomes false for an
    /// acctid below 1 or when the cloned collection's list is null or empty; a null collection
    /// alone leaves success true.
    /// </summary>
    public Calculator(int acctid
                     , CqmStandardCollection cqmStandardColl
                     , EnumTypes_CQM.CqmStandard? singleStandard
                     , out bool success) {
      success = true;
      this.acctid = acctid;
      if (cqmStandardColl != null) {
        long lastId = 0;
        this.cqmStandardColl = cqmStandardColl.TemplateClone(ref lastId);
      }
      this.singleStandard = singleStandard;
      if (acctid < 1 || (this.cqmStandardColl != null && !this.cqmStandardColl.list.NotNullOrEmpty()))
        success = false;
      ready = true;
    }

    /// <summary>
    /// Drops per-run data but keeps appDataCont and patientDataCont; the Totals variant below also
    /// releases both containers.
    /// </summary>
    public virtual void clearData_postCalculate() {

      if (cqmStandardColl != null) cqmStandardColl.clearData_postCalculate();
      if (patientDataCont != null) patientDataCont.clearData_postCalculate();
      reportingPeriod = null;
    }
    public virtual void clearData_postCalculateMeasureResultTotals() {
      if (cqmStandardColl != null) cqmStandardColl.clearData_postCalculateMeasureResultTotals();
      appDataCont = null;
      patientDataCont = null;
      reportingPeriod = null;
    }

    /// <summary>
    /// The standard collection is converted, while the containers are handed over as the same
    /// references.
    /// </summary>
    public virtual void convertToSmall(Calculator_Small small) {
      if (small == null)
        throw new Exception();
      small.set(singleStandard, appDataCont, patientDataCont, cqmStandardColl, result, ready);
    }

    /// <summary>
    /// Reached only from the first run overload when no patient container is passed; this base
    /// version throws, so that path needs an override.
    /// </summary>
    protected virtual PatientDataContainer initPatientDataContainer(ReportingPeriod reportingPeriod, ThreadWrapper bwWrap, out bool success) {
      throw new Exception();
    }
    /// <summary>
    /// Derives the reporting period itself and builds patient data through initPatientDataContainer
    /// when patDataCont is null. Cancellation between standards returns false without setting
    /// result.
    /// </summary>
    public bool run(PatientDataContainer patDataCont, AppDataContainer appDataCont, ReportingPeriod reportingPeriod, ThreadWrapper bwWrap) {
      if (!ready)
        return false;
      this.appDataCont = appDataCont;

      #region Set ReportingPeriod & PatientDataContainer
      // This assigns the parameter, which shadows the field, so the caller's argument is replaced
      // and this.reportingPeriod is left unchanged.
      reportingPeriod = CqmStandard.getReportingPeriodForList(cqmStandardColl.list);
      bool success = false;
      if (patDataCont == null) {
        PatientDataCont = initPatientDataContainer(reportingPeriod, bwWrap, out success);
        if (!success)
          return false;
      } else
        PatientDataCont = patDataCont;
      #endregion

      // Uses a local copy of the container's id counter, so ids used by includeAll below do not
      // advance dataWrap_lastId, unlike in the other overload.
      long lastId = PatientDataCont.dataWrap_lastId;
      bool logic_result = false;
      ClinicalQualityMeasureSpecCollection measureSpecCollOrig = ClinicalQualityMeasureSpecCollection.getMeasureSpecColl(cqmStandardColl.version, cqmStandardColl.getStandardList());
      // A clone is evaluated because CqmStandard.evaluate keeps a reference to the collection it
      // is given.
      ClinicalQualityMeasureSpecCollection measureSpecColl = measureSpecCollOrig.TemplateClone();
      // One standard evaluating true makes the whole run true; refresh then prunes that standard's
      // wrappers that have no logic matches.
      foreach (CqmStandard cqmStandard in cqmStandardColl.list) {
        if (ThreadWrapper.cancelled(bwWrap))
          return false;
        if (cqmStandard.evaluate(measureSpecColl, AppDataCont, PatientDataCont, bwWrap))
          logic_result = true;
        cqmStandard.refresh();
      }
      this.result = logic_result;

      cqmStandardColl.placeDataInMainCqmStandard();


      cqmStandardColl.includeAll(PatientDataCont, ref lastId);
      cqmStandardColl.removeDuplicates(cqmStandardColl.version);


      return result.Value;
    }




    /// <summary>
    /// Uses the caller's reporting period and measure settings as given, with no cloning, so every
    /// standard ends up referencing measureSettingsColl. Cancellation is checked before the
    /// arguments are validated, and any null argument throws.
    /// </summary>
    public bool run(AppDataContainer appDataCont
                   , ReportingPeriod reportingPeriod
                   , PatientDataContainer patDataCont
                   , ClinicalQualityMeasureSpecCollection measureSettingsColl
                   , ThreadWrapper bwWrap) {
      #region initial checks
      if (ThreadWrapper.cancelled(bwWrap))
        return false;
      if (appDataCont == null || reportingPeriod == null
          || patDataCont == null || measureSettingsColl == null)
        throw new Exception();
      #endregion

      if (!ready)
        return false;
      this.appDataCont = appDataCont;
      this.reportingPeriod = reportingPeriod;
      this.PatientDataCont = patDataCont;
      

      bool logic_result = false;
      foreach (CqmStandard cqmStandard in cqmStandardColl.list) {
        if (ThreadWrapper.cancelled(bwWrap))
          return false;
        if (cqmStandard.evaluate(measureSettingsColl, AppDataCont, PatientDataCont, bwWrap))
          logic_result = true;
        cqmStandard.refresh();
      }
      this.result = logic_result;
      cqmStandardColl.placeDataInMainCqmStandard();


      // Passes the container's own counter by reference, so ids used here advance
      // PatientDataCont.dataWrap_lastId.
      cqmStandardColl.includeAll(PatientDataCont, ref PatientDataCont.dataWrap_lastId);
      cqmStandardColl.removeDuplicates(cqmStandardColl.version);

      System.Diagnostics.Debug.WriteLine(measureSettingsColl.ToString());

      return result.Value;
    }
  } // end class Calculator



  #region Calculator_Small
  /// <summary>
  /// Reduced copy of a Calculator holding the containers, a converted standard collection and the
  /// result.
  /// </summary>
  public class Calculator_Small {
    #region Properties
    public AppDataContainer AppDataCont {
      get {
        return appDataCont;
      }
      set {
        appDataCont = value;
      }
    }

    public PatientDataContainer PatientDataCont {
      get {
        return patientDataCont;
      }
      set {
        patientDataCont = value;
      }
    }
    #endregion

    public CqmStandardCollection_Small cqmStandardColl;
    protected AppDataContainer appDataCont;
    protected PatientDataContainer patientDataCont;
    public bool? result;

    public Calculator_Small() {
      
    }

    /// <summary>
    /// The containers are shared by reference with the source; a null collection leaves
    /// cqmStandardColl at its previous value.
    /// </summary>
    public void set(EnumTypes_CQM.CqmStandard? singleStandard, AppDataContainer appDataCont
                   , PatientDataContainer patientDataCont, CqmStandardCollection cqmStandardColl, bool? result, bool ready) {
      this.appDataCont = appDataCont;
      this.patientDataCont = patientDataCont;
      if (cqmStandardColl != null)
        this.cqmStandardColl = cqmStandardColl.convertToSmall();
      this.result = result;
    }

    public virtual void clearData_postCalculate() {

      if (cqmStandardColl != null) cqmStandardColl.clearData_postCalculate();
      if (patientDataCont != null) patientDataCont.clearData_postCalculate();
    }
    public virtual void clearData_postCalculateMeasureResultTotals() {
      if (cqmStandardColl != null) cqmStandardColl.clearData_postCalculateMeasureResultTotals();
      appDataCont = null;
      patientDataCont = null;
    }

    /// <summary>
    /// Only the converted collection and result are carried on; the containers do not reach the
    /// smallest level.
    /// </summary>
    public virtual void convertToSmallest(Calculator_Smallest smallest) {
      if (smallest == null)
        throw new Exception();
      smallest.set(cqmStandardColl, result);
    }
  } // end class Calculator_Small
  #endregion

  #region Calculator_Smallest
  /// <summary>
  /// Smallest snapshot: the reduced standard collection and the overall result only.
  /// </summary>
  public class Calculator_Smallest {
    public CqmStandardCollection_Smallest cqmStandardColl;
    public bool? result;


    public Calculator_Smallest() {

    }

    public void set(CqmStandardCollection_Small cqmStandardColl, bool? result) {
      if (cqmStandardColl != null)
        this.cqmStandardColl = cqmStandardColl.convertToSmallest();
      this.result = result;
    }
  } // end class Calculator_Smallest
  #endregion
}
