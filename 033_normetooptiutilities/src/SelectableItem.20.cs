/*
 * Supplies fixed catalogues of selectable entries, each built from a code, a display text and a
 * dotted identifier that all entries of the same catalogue share. Two catalogues are properties
 * that build a new array on every read. Each get…CodeSortedList method turns a catalogue into a
 * list once, orders it with CompareCode, and caches it. Each cached list is guarded by its own
 * lock object and its own isInit flag. getDischargeDispositionSnomedArr caches its array the same
 * way.
 */
using System;
using System.Collections.Generic;

namespace normeto.opti.utilities {

    /**
     * class for the objects for the selectable list items
     * 
     * inherits:
     *  SelectableObject
     *      !! do not change the list item insertion !!
     *  ICloneable
     */
    public partial class SelectableItem : SelectableObject, ICloneable {

        // 
        // healthCareProviderTaxonomy
        // 
        public static List<SelectableItem> getHealthCareProviderTaxonomyCodeSortedList() {
            // The unlocked check lets every call after the first return at once without taking the
            // lock.
            if (!healthCareProviderTaxonomyCodeSortedList_isInit) {
                lock (healthCareProviderTaxonomyCodeSortedList_lockObj) {
                    // Checked again inside the lock because two threads can both pass the outer
                    // check; the second one to enter must not build and sort the list a second
                    // time.
                    if (!healthCareProviderTaxonomyCodeSortedList_isInit) {
                        healthCareProviderTaxonomyCodeSortedList = NORMETOArray.ToList(healthCareProviderTaxonomy, false);
                        // Sort takes the list by ref, so it may replace the list stored in
                        // healthCareProviderTaxonomyCodeSortedList; the order comes from the
                        // comparer returned by CompareCode.
                        ValneVo.Sort(ref healthCareProviderTaxonomyCodeSortedList, CompareCode());
                        // Set only after the list is filled and sorted, so a caller that skips the
                        // lock never gets an unsorted list.
                        healthCareProviderTaxonomyCodeSortedList_isInit = true;
                    }
                }
            }
            // Every caller gets the same cached list instance, so changing it changes what all
            // later callers see.
            return healthCareProviderTaxonomyCodeSortedList;
        }

        // 
        // participationFunction
        // 
        public static SelectableItem[] participationFunction {
            // Each read creates a new array of 14 new items, so a caller can change its copy
            // without affecting other callers or the cached sorted list.
            get {
                return new SelectableItem[] {
            new SelectableItem("ADMPHYS" , "admitting physician" , "2.16.840.1.113883.5.88"),
            new SelectableItem("ANRS" , "anesthesia nurse" , "2.16.840.1.113883.5.88"),
            new SelectableItem("ANEST" , "anesthesist" , "2.16.840.1.113883.5.88"),
            new SelectableItem("ATTPHYS" , "attending physician" , "2.16.840.1.113883.5.88"),
            new SelectableItem("DISPHYS" , "discharging physician" , "2.16.840.1.113883.5.88"),
            new SelectableItem("FASST" , "first assistant" , "2.16.840.1.113883.5.88"),
            new SelectableItem("MDWF" , "midwife" , "2.16.840.1.113883.5.88"),
            new SelectableItem("NASST" , "nurse assistant" , "2.16.840.1.113883.5.88"),
            new SelectableItem("PCP" , "primary care physician" , "2.16.840.1.113883.5.88"),
            new SelectableItem("PRISURG" , "primary surgeon" , "2.16.840.1.113883.5.88"),
            new SelectableItem("RNDPHYS" , "rounding physician" , "2.16.840.1.113883.5.88"),
            new SelectableItem("SNRS" , "scrub nurse" , "2.16.840.1.113883.5.88"),
            new SelectableItem("SASST" , "second assistant" , "2.16.840.1.113883.5.88"),
            new SelectableItem("TASST" , "third assistant surgeon" , "2.16.840.1.113883.5.88"),
        };
            }
        }
        /// <summary>
        /// Follows the same lazy, locked build-once pattern as
        /// getHealthCareProviderTaxonomyCodeSortedList, but reads from participationFunction and
        /// uses its own flag and lock object.
        /// </summary>
        public static List<SelectableItem> getParticipationFunctionCodeSortedList() {
            if (!participationFunctionCodeSortedList_isInit) {
                lock (participationFunctionCodeSortedList_lockObj) {
                    if (!participationFunctionCodeSortedList_isInit) {
                        // Reading participationFunction here gives a fresh array, so the cached
                        // list does not share an array with any caller.
                        participationFunctionCodeSortedList = NORMETOArray.ToList(participationFunction, false);
                        ValneVo.Sort(ref participationFunctionCodeSortedList, CompareCode());
                        participationFunctionCodeSortedList_isInit = true;
                    }
                }
            }
            return participationFunctionCodeSortedList;
        }

        // 
        // clinicalNote
        // 
        public static SelectableItem[] clinicalNoteType {
            // Like participationFunction, this builds a fresh array of 8 items on every read.
            get {
                return new SelectableItem[] {
                    new SelectableItem("18842-5" , "Discharge Summary Note" , "2.16.840.1.113883.6.1" ),
                    new SelectableItem("11488-4" , "Consultation Note" , "2.16.840.1.113883.6.1" ),
                    new SelectableItem("18748-4" , "Imaging Narrative Note" , "2.16.840.1.113883.6.1" ),
                    new SelectableItem("11502-2" , "Laboratory Narrative Note" , "2.16.840.1.113883.6.1" ),
                    new SelectableItem("11526-1" , "Pathology Narrative Note" , "2.16.840.1.113883.6.1" ),
                    new SelectableItem("34117-2" , "History & Physical Note" , "2.16.840.1.113883.6.1" ),
                    new SelectableItem("11506-3" , "Progress Note" , "2.16.840.1.113883.6.1" ),
                    new SelectableItem("28570-0" , "Procedures Note" , "2.16.840.1.113883.6.1" ),
                };
            }
        }
        /// <summary>
        /// Builds its sorted list once under clinicalNoteTypeCodeSortedList_lockObj, then returns
        /// the cached list on every later call.
        /// </summary>
        public static List<SelectableItem> getClinicalNoteTypeCodeSortedList() {
            if (!clinicalNoteTypeCodeSortedList_isInit) {
                lock (clinicalNoteTypeCodeSortedList_lockObj) {
                    if (!clinicalNoteTypeCodeSortedList_isInit) {
                        clinicalNoteTypeCodeSortedList = NORMETOArray.ToList(clinicalNoteType, false);
                        ValneVo.Sort(ref clinicalNoteTypeCodeSortedList, CompareCode());
                        clinicalNoteTypeCodeSortedList_isInit = true;
                    }
                }
            }
            return clinicalNoteTypeCodeSortedList;
        }

        // 
        // DISCHARGEDISPOSITION__SNOMED
        // 
        public static SelectableItem[] getDischargeDispositionSnomedArr() {
            // Unlike the properties above, this array is created once and then reused, with no
            // separate sorted list.
            if (!dischargeDispositionSnomed_isInit) {
                lock (dischargeDispositionSnomed_lockObj) {
                    if (!dischargeDispositionSnomed_isInit) {
                        dischargeDispositionSnomed = new SelectableItem[] {
                            new SelectableItem("428371000124100" , "Discharge to healthcare facility for hospice care (procedure)" , "2.16.840.1.113883.6.96" ),
                            new SelectableItem("428361000124107" , "Discharge to home for hospice care (procedure)" , "2.16.840.1.113883.6.96" )
                        };
                        // Set only after the array is assigned, so an unlocked caller never sees
                        // the flag set while the array is still unassigned.
                        dischargeDispositionSnomed_isInit = true;
                    }
                }
            }
            // Returns the same array instance on every call, so writing to its elements affects
            // all callers.
            return dischargeDispositionSnomed;
        }
    }
}
