/*
 * Builds the per-measure result trees for locations and providers from the requested incentive
 * programs and the measure specs, and does all of this while the collection is being constructed.
 * ACI and ACI_Transition are set up per location: each location is initialised and then given
 * fresh clones of every provider, which are initialised for those two programs only. The enum's
 * zero value and Stage3 are set up on the providers in providerList itself. As a result, the
 * provider clones attached to locations and the top-level providers hold separate results.
 */
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace normeto.libs.MU.Entity
{
    public class EntityCollection
    {
        public List<Location> locationList;
        public List<Provider> providerList;
        public List<EnumTypes.IncentiveProgram> incentiveProgramList;
        public List<MeaningfulUseMeasureSpec> measureSpecList;

        public EntityCollection(List<Location> locationList, List<Provider> providerList, List<EnumTypes.IncentiveProgram> incentiveProgramList, List<MeaningfulUseMeasureSpec> measureSpecList)
        {
            this.locationList = locationList;
            this.providerList = providerList;
            this.incentiveProgramList = incentiveProgramList;
            this.measureSpecList = measureSpecList;
            // All setup runs here, so the lists must be complete when the collection is built.
            init();
        }

        protected virtual void init()
        {
            // Throws a plain Exception when NotNullOrEmpty is false for the provider, program or
            // spec list. locationList is not checked here.
            if (!providerList.NotNullOrEmpty() || !incentiveProgramList.NotNullOrEmpty() || !measureSpecList.NotNullOrEmpty())
                throw new Exception();

            if (incentiveProgramList.Where(i => i == EnumTypes.IncentiveProgram.ACI_Transition || i == EnumTypes.IncentiveProgram.ACI).Any())
            {
                List<EnumTypes.MeasureType> measureTypeList = new List<EnumTypes.MeasureType>();
                foreach (MeaningfulUseMeasureSpec measureSpec in measureSpecList)
                {
                    List<EnumTypes.IncentiveProgram> localIncentiveProgramList = measureSpec.getSupportedIncentiveProgramList();
                    // A spec is kept when any program it supports appears anywhere in the
                    // requested list, not only among the ACI programs. For example, if ACI and
                    // Stage3 are requested, a spec that supports only Stage3 is also kept in this
                    // branch.
                    if (!incentiveProgramList.Join(localIncentiveProgramList, i => i, i2 => i2, (i, i2) => i).Any())
                        continue;

                    // Two specs with the same measure type add it twice. The second init on that
                    // type finds the existing measure result and reuses it.
                    measureTypeList.Add(measureSpec.MeasureTypeProp.Value);
                }

                if (measureTypeList.NotNullOrEmpty())
                {
                    // Only the ACI programs are passed down, so the location and provider results
                    // get entries for these programs alone.
                    List<EnumTypes.IncentiveProgram> localIncentiveProgramList = incentiveProgramList.Where(i => i == EnumTypes.IncentiveProgram.ACI_Transition || i == EnumTypes.IncentiveProgram.ACI).ToList();
                    foreach (Location location in locationList)
                    {
                        location.init(measureTypeList, localIncentiveProgramList);

                        List<Provider> newProviderCollection = new List<Provider>();
                        foreach (Provider provider in providerList)
                        {
                            // clone copies only the id, so each location gets provider objects
                            // with their own results, separate from those in providerList and from
                            // other locations' copies.
                            Provider newProvider = provider.clone();
                            newProvider.init(measureTypeList, localIncentiveProgramList);
                            newProviderCollection.Add(newProvider);
                        }
                        // Replaces any providerList the location already had.
                        location.providerList = newProviderCollection;
                    }
                }
            }

            // i == 0 compares against the enum's zero value.
            if (incentiveProgramList.Where(i => i == 0 || i == EnumTypes.IncentiveProgram.Stage3).Any())
            {
                List<EnumTypes.MeasureType> measureTypeList = new List<EnumTypes.MeasureType>();
                foreach (MeaningfulUseMeasureSpec measureSpec in measureSpecList)
                {
                    List<EnumTypes.IncentiveProgram> localIncentiveProgramList = measureSpec.getSupportedIncentiveProgramList();
                    if (!incentiveProgramList.Join(localIncentiveProgramList, i => i, i2 => i2, (i, i2) => i).Any())
                        continue;

                    measureTypeList.Add(measureSpec.MeasureTypeProp.Value);
                }

                if (measureTypeList.NotNullOrEmpty())
                {
                    List<EnumTypes.IncentiveProgram> localIncentiveProgramList = incentiveProgramList.Where(i => i == 0 || i == EnumTypes.IncentiveProgram.Stage3).ToList();
                    // These are the original providers, not the clones attached to locations in
                    // the branch above.
                    foreach (Provider provider in providerList)
                        provider.init(measureTypeList, localIncentiveProgramList);
                }
            }
        }
    }
}
