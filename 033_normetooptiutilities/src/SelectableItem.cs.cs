/*
 * Supplies fixed lists of code and label pairs as SelectableItem arrays for selection lists.
 * getUcumArr builds one large array of unit-of-measure codes the first time it is called and hands
 * the same array to every caller after that. It uses a flag and a lock object so that concurrent
 * first calls build it only once. The refusal property works differently: it keeps nothing between
 * calls and builds a new four-entry array on each read. No call order is required, because the
 * unit list is built on demand inside getUcumArr.
 */
using System;
using System.Windows.Forms;


namespace normeto.opti.utilities
	{

    public partial class SelectableItem : SelectableObject, ICloneable
	{	
		
		/// <summary>
		/// Returns the unit-of-measure list, building it on first use with double-checked locking
		/// over ucumArr_isInit, ucumArr_lockObj and ucumArr. Only the first successful call pays
		/// for constructing the items. Every later call returns the same array reference without
		/// taking the lock. Because one array instance is shared, anything a caller writes into it,
		/// whether it replaces an element or changes an item it holds, is seen by every caller
		/// after that.
		/// </summary>
		public static SelectableItem[] getUcumArr()
			{
			// This unlocked check is the fast path. Once the flag is true, calls skip the lock and
			// go straight to the return. Without it, every call would contend for the lock even
			// though the list never changes after it is built.
			if (!ucumArr_isInit)
				{
				// Only one thread at a time can be inside this block, so at most one thread builds
				// the array at any moment. The lock statement releases the lock even if building
				// throws, so a failure here cannot leave later callers blocked.
				lock (ucumArr_lockObj)
					{
					// This second check is needed because several threads can pass the outer check
					// before any of them sets the flag. Example: threads A and B both see false,
					// and A enters the lock first, builds the array and sets the flag. When B then
					// gets the lock, this check sees true and B skips the rebuild. B then returns
					// A's array instead of replacing ucumArr with a second instance.
					if (!ucumArr_isInit)
						{
						// Each entry pairs a unit code string, such as "mg/dL", with a descriptive
						// label. Most labels end in a bracketed group name, such as "[SI Mass
						// Units]". The last few entries carry a plain label with no group suffix.
						// "UNK" with label "Unknown" sits at index 0, followed by the "[Most
						// Common Healthcare Units]" block and then the other groups in turn.
						// Callers see exactly this order. Inserting or removing an entry shifts
						// the position of every entry after it, and the first position is no
						// longer "UNK" if something is placed before it.
						ucumArr = new SelectableItem[] {
      	  					new SelectableItem("UNK", "Unknown"),
      	  					new SelectableItem("%", "Percent [Most Common Healthcare Units]"),
      	  					new SelectableItem("/uL", "PerMicroLiter [Most Common Healthcare Units]"),
      	  					new SelectableItem("[iU]/L", "InternationalUnitsPerLiter [Most Common Healthcare Units]"),
      	  					new SelectableItem("10*3/uL", "ThousandsPerMicroLiter [Most Common Healthcare Units]"),
      	  					new SelectableItem("10*6/uL", "MillionsPerMicroLiter [Most Common Healthcare Units]"),
      	  					new SelectableItem("fL", "FemtoLiter [Most Common Healthcare Units]"),
      	  					new SelectableItem("g/dL", "GramsPerDeciLiter [Most Common Healthcare Units]"),
      	  					new SelectableItem("g/L", "GramsPerLiter [Most Common Healthcare Units]"),
      	  					new SelectableItem("g/mL", "GramsPerMilliLiter [Most Common Healthcare Units]"),
      	  					new SelectableItem("kPa", "KiloPascal [Most Common Healthcare Units]"),
      	  					new SelectableItem("m[iU]/mL", "MilliInternationalUnitsPerMilliLiter [Most Common Healthcare Units]"),
      	  					new SelectableItem("meq/L", "MilliEquivalentsPerLiter [Most Common Healthcare Units]"),
      	  					new SelectableItem("mg/dL", "MilliGramsPerDeciLiter [Most Common Healthcare Units]"),
      	  					new SelectableItem("mm[Hg]", "MilliMetersOfMercury [Most Common Healthcare Units]"),
      	  					new SelectableItem("mmol/kg", "MilliMolesPerKiloGram [Most Common Healthcare Units]"),
      	  					new SelectableItem("mmol/L", "MilliMolesPerLiter [Most Common Healthcare Units]"),
      	  					new SelectableItem("mosm/kg", "MilliOsmolesPerKiloGram [Most Common Healthcare Units]"),
      	  					new SelectableItem("ng/mL", "NanoGramsPerMilliLiter [Most Common Healthcare Units]"),
      	  					new SelectableItem("nmol/L", "NanoMolesPerLiter [Most Common Healthcare Units]"),
      	  					new SelectableItem("pg", "PicoGrams [Most Common Healthcare Units]"),
      	  					new SelectableItem("pg/mL", "PicoGramsPerMilliLiter [Most Common Healthcare Units]"),
      	  					new SelectableItem("pmol/L", "PicoMolesPerLiter [Most Common Healthcare Units]"),
      	  					new SelectableItem("U/L", "UnitsPerLiter [Most Common Healthcare Units]"),
      	  					new SelectableItem("u[iU]/mL", "MicroInternationalUnitsPerMilliLiter [Most Common Healthcare Units]"),
      	  					new SelectableItem("ug/dL", "MicroGramsPerDeciLiter [Most Common Healthcare Units]"),
      	  					new SelectableItem("ug/L", "MicroGramsPerLiter [Most Common Healthcare Units]"),
      	  					new SelectableItem("ug/mL", "MicroGramsPerMilliLiter [Most Common Healthcare Units]"),
      	  					new SelectableItem("umol/L", "MicroMolesPerLiter [Most Common Healthcare Units]"),
      	  	
      	  					new SelectableItem("[lg]", "Log10 [Unity]"),
      	  					new SelectableItem("10*6/{Specimen}", "MillionPerSpecimen [Unity]"),
      	  					new SelectableItem("/{tot}", "PerTotalCount [Unity]"),
      	  					new SelectableItem("10*3", "Thousand [Unity]"),
      	  					new SelectableItem("10*3.{RBC}", "ThousandRedBloodCells [Unity]"),
      	  					new SelectableItem("10*5", "OneHundredThousand [Unity]"),
      	  					new SelectableItem("10*6", "Million [Unity]"),
      	  					new SelectableItem("10*8", "TenToEighth [Unity]"),
      	  	
      	  					new SelectableItem("{Relative}%", "RelativePercent [General Fraction Unit]"),
      	  					new SelectableItem("%{Total}", "PercentTotal [General Fraction Unit]"),
      	  					new SelectableItem("%{0to3Hours}", "Percent0to3Hours [General Fraction Unit]"),
      	  	
      	  					new SelectableItem("/10*10", "PerTenGiga [Number Fraction Units]"),
      	  					new SelectableItem("/10*6", "PerMillion [Number Fraction Units]"),
      	  					new SelectableItem("/10*9", "PerBillion [Number Fraction Units]"),
      	  					new SelectableItem("/10*12", "PerTrillion [Number Fraction Units]"),
      	  					new SelectableItem("%{Normal}", "PercentNormal [Number Fraction Units]"),
      	  					new SelectableItem("%{SpermMotility}", "PercentSpermMotility [Number Fraction Units]"),
      	  					new SelectableItem("%{Positive}", "PercentPositive [Number Fraction Units]"),
      	  					new SelectableItem("%{FetalErythrocytes}", "PercentFetalErythrocytes [Number Fraction Units]"),
      	  					new SelectableItem("%{OfLymphocytes}", "PercentOfLymphocytes [Number Fraction Units]"),
      	  					new SelectableItem("%{ofBacteria}", "PercentofBacteria [Number Fraction Units]"),
      	  					new SelectableItem("%{OfWBCs}", "PercentOfWBCs [Number Fraction Units]"),
      	  					new SelectableItem("%{Abnormal}", "PercentAbnormal [Number Fraction Units]"),
      	  					new SelectableItem("%{EosSeen}", "PercentEosinophilsSeen [Number Fraction Units]"),
      	  					new SelectableItem("%{Hemolysis}", "PercentHemolysis [Number Fraction Units]"),
      	  					new SelectableItem("%{Blockade}", "PercentBlockade [Number Fraction Units]"),
      	  					new SelectableItem("%/100{WBC}", "PercentPer100WBC [Number Fraction Units]"),
      	  	
      	  					new SelectableItem("%{Binding}", "PercentBinding [Mass Or Substance Fraction Units]"),
      	  					new SelectableItem("%{TotalProtein}", "PercentTotalProtein [Mass Or Substance Fraction Units]"),
      	  					new SelectableItem("%{Bound}", "PercentBound [Mass Or Substance Fraction Units]"),
      	  					new SelectableItem("%{Hemoglobin}", "PercentHemoglobin [Mass Or Substance Fraction Units]"),
      	  					new SelectableItem("%{HemoglobinSaturation}", "PercentHemoglobinSaturation [Mass Or Substance Fraction Units]"),
      	  					new SelectableItem("%{Carboxyhemoglobin}", "PercentCarboxyhemoglobin [Mass Or Substance Fraction Units]"),
      	  					new SelectableItem("%{HemoglobinA1C}", "PercentHemoglobinA1C [Mass Or Substance Fraction Units]"),
      	  	
      	  					new SelectableItem("%{Excretion}", "PercentExcretion [Mass Or Substance Rate Fraction Units]"),
      	  					new SelectableItem("%{Uptake}", "PercentUptake [Mass Or Substance Rate Fraction Units]"),
      	  	
      	  					new SelectableItem("ug/ng", "MicroGramsPerNanoGram [Mass Ratio Or Mass Fraction Or Mass Content Units]"),
      	  					new SelectableItem("ng/mg", "NanoGramsPerMilliGram [Mass Ratio Or Mass Fraction Or Mass Content Units]"),
      	  					new SelectableItem("ng/mg{Protein}", "NanoGramsPerMilliGramProtein [Mass Ratio Or Mass Fraction Or Mass Content Units]"),
      	  					new SelectableItem("ug/mg", "MicroGramsPerMilliGram [Mass Ratio Or Mass Fraction Or Mass Content Units]"),
      	  					new SelectableItem("ug/mg{Cre}", "MicroGramsPerMilliGramCreatinine [Mass Ratio Or Mass Fraction Or Mass Content Units]"),
      	  					new SelectableItem("mg/mg", "MilliGramsPerMilliGram [Mass Ratio Or Mass Fraction Or Mass Content Units]"),
      	  					new SelectableItem("mg/mg{Cre}", "MilligramsPerMilligramCreatinine [Mass Ratio Or Mass Fraction Or Mass Content Units]"),
      	  					new SelectableItem("ng/g", "NanoGramsPerGram [Mass Ratio Or Mass Fraction Or Mass Content Units]"),
      	  					new SelectableItem("ng/g{Cre}", "NanoGramsPerGramCreatinine [Mass Ratio Or Mass Fraction Or Mass Content Units]"),
      	  					new SelectableItem("ug/g", "MicroGramsPerGram [Mass Ratio Or Mass Fraction Or Mass Content Units]"),
      	  					new SelectableItem("ug/[100]g", "MicroGramPer100Gram [Mass Ratio Or Mass Fraction Or Mass Content Units]"),
      	  					new SelectableItem("ug/g{DryWeight}", "MicroGramPerGramDryWeight [Mass Ratio Or Mass Fraction Or Mass Content Units]"),
      	  					new SelectableItem("ug/g{Cre}", "MicroGramPerGramCreatinine [Mass Ratio Or Mass Fraction Or Mass Content Units]"),
      	  					new SelectableItem("ug/g{Hgb}", "MicroGramsPerGramHemoglobin [Mass Ratio Or Mass Fraction Or Mass Content Units]"),
      	  					new SelectableItem("mg/g", "MilliGramsPerGram [Mass Ratio Or Mass Fraction Or Mass Content Units]"),
      	  					new SelectableItem("mg/g{Cre}", "MilliGramPerGramCreatinine [Mass Ratio Or Mass Fraction Or Mass Content Units]"),
      	  					new SelectableItem("g/g", "GramsPerGram [Mass Ratio Or Mass Fraction Or Mass Content Units]"),
      	  					new SelectableItem("ng/kg", "NanoGramsPerKiloGram [Mass Ratio Or Mass Fraction Or Mass Content Units]"),
      	  					new SelectableItem("ug/kg", "MicroGramsPerKiloGram [Mass Ratio Or Mass Fraction Or Mass Content Units]"),
      	  					new SelectableItem("mg/kg", "MilliGramsPerKiloGram [Mass Ratio Or Mass Fraction Or Mass Content Units]"),
      	  					new SelectableItem("g/kg", "GramsPerKiloGram [Mass Ratio Or Mass Fraction Or Mass Content Units]"),
      	  					new SelectableItem("g/[100]g", "GramsPer100Gram [Mass Ratio Or Mass Fraction Or Mass Content Units]"),
      	  					new SelectableItem("g/g{Cre}", "GramsPerGramCreatinine [Mass Ratio Or Mass Fraction Or Mass Content Units]"),
      	  	
      	  					new SelectableItem("pmol/umol", "PicoMolesPerMicroMole [Substance Ratio Or Substance Fraction Units]"),
      	  					new SelectableItem("nmol/mmol", "NanoMolesPerMilliMole [Substance Ratio Or Substance Fraction Units]"),
      	  					new SelectableItem("nmol/mmol{Cre}", "NanoMolesPerMilliMoleCreatinine [Substance Ratio Or Substance Fraction Units]"),
      	  					new SelectableItem("nmol/mol", "NanoMolesPerMole [Substance Ratio Or Substance Fraction Units]"),
      	  					new SelectableItem("umol/mol", "MicroMolesPerMole [Substance Ratio Or Substance Fraction Units]"),
      	  					new SelectableItem("mmol/mol", "MilliMolesPerMole [Substance Ratio Or Substance Fraction Units]"),
      	  					new SelectableItem("mmol/mol{Cre}", "MilliMolesPerMoleCreatinine [Substance Ratio Or Substance Fraction Units]"),
      	  					new SelectableItem("umol/mol{Cre}", "MicroMolesPerMoleCreatinine [Substance Ratio Or Substance Fraction Units]"),
      	  					new SelectableItem("eq/umol", "EquivalentsPerMicroMole [Substance Ratio Or Substance Fraction Units]"),
      	  					new SelectableItem("eq/mmol", "EquivalentsPerMilliMole [Substance Ratio Or Substance Fraction Units]"),
      	  					new SelectableItem("{BoneCollagen}eq/mmol{Cre}", "BoneCollagenEquivalentsPerMilliMoleCreatinine [Substance Ratio Or Substance Fraction Units]"),
      	  					new SelectableItem("{BoneCollagen}eq/umol{Cre}", "BoneCollagenEquivalentsPerMicroMoleCreatinine [Substance Ratio Or Substance Fraction Units]"),
      	  	
      	  					new SelectableItem("%{vol}", "VolumePercent [Volume Fraction Units]"),
      	  					new SelectableItem("%{Oxygen}", "PercentOxygen [Volume Fraction Units]"),
      	  					new SelectableItem("mL/dL", "MilliLitersPerDeciLiter [Volume Fraction Units]"),
      	  	
      	  					new SelectableItem("%{NormalPooledPlasma}", "PercentNormalPooledPlasma [Catalytic Fraction Or Arbitrary Fraction Units]"),
      	  					new SelectableItem("%{Activity}", "PercentActivity [Catalytic Fraction Or Arbitrary Fraction Units]"),
      	  					new SelectableItem("%{BasalActivity}", "PercentBasalActivity [Catalytic Fraction Or Arbitrary Fraction Units]"),
      	  					new SelectableItem("%{Inhibition}", "PercentInhibition [Catalytic Fraction Or Arbitrary Fraction Units]"),
      	  	
      	  					new SelectableItem("/{Entity}", "PerEntity [Entitic Number Units]"),
      	  					new SelectableItem("/100{WBC}", "Per100WBC [Entitic Number Units]"),
      	  					new SelectableItem("/100", "Per100 [Entitic Number Units]"),
      	  					new SelectableItem("/100{Spermatozoa}", "Per100Spermatozoa [Entitic Number Units]"),
      	  					new SelectableItem("/10*12{rbc}", "PerTrillionRedBloodCells [Entitic Number Units]"),
      	  	
      	  					new SelectableItem("deg", "DegreesOfArc [Plane Angle Units]"),
      	  					new SelectableItem("/[arb`U]", "PerArbitraryUnit [Arbitrary Number Units]"),
      	  					new SelectableItem("u[iU]", "MicroInternationalUnit [Arbitrary Units]"),
      	  					new SelectableItem("[iU]", "InternationalUnit [Arbitrary Units]"),
      	  					new SelectableItem("10*6.[iU]", "MillionInternationalUnit [Arbitrary Units]"),
      	  	
      	  					new SelectableItem("[in_i]", "Inch [English Length Units]"),
      	  					new SelectableItem("[ft_i]", "Feet [English Length Units]"),
      	  					new SelectableItem("[yd_i]", "Yard [English Length Units]"),
      	  					new SelectableItem("[fth_i]", "Fathom [English Length Units]"),
      	  					new SelectableItem("[mi_i]", "StatuteMile [English Length Units]"),
      	  					new SelectableItem("[nmi_i]", "NauticalMile [English Length Units]"),
      	  					new SelectableItem("[Ch]", "French [English Length Units]"),
      	  	
      	  					new SelectableItem("fm", "FemtoMeter [SI Length Units]"),
      	  					new SelectableItem("pm", "PicoMeter [SI Length Units]"),
      	  					new SelectableItem("nm", "NanoMeter [SI Length Units]"),
      	  					new SelectableItem("um", "MicroMeter [SI Length Units]"),
      	  					new SelectableItem("mm", "MilliMeter [SI Length Units]"),
      	  					new SelectableItem("cm", "CentiMeter [SI Length Units]"),
      	  					new SelectableItem("dm", "DeciMeter [SI Length Units]"),
      	  					new SelectableItem("m", "Meter [SI Length Units]"),
      	  					new SelectableItem("km", "KiloMeter [SI Length Units]"),
      	  			
      	  					new SelectableItem("[gr]", "Grain [English Mass Units]"),
      	  					new SelectableItem("[oz_av]", "Ounce [English Mass Units]"),
      	  					new SelectableItem("[oz_tr]", "TroyOunce [English Mass Units]"),
      	  					new SelectableItem("[lb_av]", "Pound [English Mass Units]"),
      	  					new SelectableItem("[ston_av]", "Ton [English Mass Units]"),
      	  					new SelectableItem("[dr_av]", "Dram [English Mass Units]"),
      	  	
      	  					new SelectableItem("fg", "FemtoGram [SI Mass Units]"),
      	  					new SelectableItem("ng", "NanoGram [SI Mass Units]"),
      	  					new SelectableItem("ug", "MicroGram [SI Mass Units]"),
      	  					new SelectableItem("ug/{TotalVolume}", "MicroGramsPerTotalVolume [SI Mass Units]"),
      	  					new SelectableItem("ug/{Specimen}", "MicroGramsPerSpecimen [SI Mass Units]"),
      	  					new SelectableItem("mg", "MilliGram [SI Mass Units]"),
      	  					new SelectableItem("mg/{Volume}", "MilliGramsPerVolume [SI Mass Units]"),
      	  					new SelectableItem("mg/{TotalVolume}", "MilliGramPerTotalVolume [SI Mass Units]"),
      	  					new SelectableItem("g", "Gram [SI Mass Units]"),
      	  					new SelectableItem("g/{TotalWeight}", "GramsPerTotalWeight [SI Mass Units]"),
      	  					new SelectableItem("dg", "DeciGram [SI Mass Units]"),
      	  					new SelectableItem("cg", "CentiGram [SI Mass Units]"),
      	  					new SelectableItem("kg", "KiloGram [SI Mass Units]"),
      	  					new SelectableItem("t", "MetricTon [SI Mass Units]"),
      	  	
      	  					new SelectableItem("pg/mm", "PicoGramsPerMilliMeter [Lineic Mass Units]"),
      	  	
      	  					new SelectableItem("K", "DegreesKelvin [Temperature Units]"),
      	  					new SelectableItem("Cel", "DegreesCelsius [Temperature Units]"),
      	  					new SelectableItem("[degF]", "DegreesFahrenheit [Temperature Units]"),
      	  	
      	  					new SelectableItem("K/W", "KelvinPerWatt [Thermal Resistance Units]"),
      	  	
      	  					new SelectableItem("ps", "PicoSecond [Time Units]"),
      	  					new SelectableItem("ns", "NanoSecond [Time Units]"),
      	  					new SelectableItem("us", "MicroSecond [Time Units]"),
      	  					new SelectableItem("ms", "MilliSecond [Time Units]"),
      	  					new SelectableItem("s", "Second [Time Units]"),
      	  					new SelectableItem("ks", "KiloSecond [Time Units]"),
      	  					new SelectableItem("Ms", "Megasecond [Time Units]"),
      	  					new SelectableItem("min", "Minute [Time Units]"),
      	  					new SelectableItem("h", "Hour [Time Units]"),
      	  					new SelectableItem("d", "Day [Time Units]"),
      	  					new SelectableItem("wk", "Week [Time Units]"),
      	  					new SelectableItem("mo", "Month [Time Units]"),
      	  					new SelectableItem("a", "Year [Time Units]"),
      	  		
      	  					new SelectableItem("eq", "Equivalent [Substance Units]"),
      	  					new SelectableItem("ueq", "MicroEquivalent [Substance Units]"),
      	  					new SelectableItem("meq", "MilliEquivalent [Substance Units]"),
      	  					new SelectableItem("meq/{Specimen}", "MilliEquivalentsPerSpecimen [Substance Units]"),
      	  					new SelectableItem("mol", "Mole [Substance Units]"),
      	  					new SelectableItem("mmol", "MilliMole [Substance Units]"),
      	  					new SelectableItem("mmol/{TotalVolume}", "MilliMolesPerTotalVolume [Substance Units]"),
      	  					new SelectableItem("fmol", "Femtomole [Substance Units]"),
      	  					new SelectableItem("pmol", "PicoMole [Substance Units]"),
      	  					new SelectableItem("umol", "MicroMole [Substance Units]"),
      	  					new SelectableItem("nmol", "NanoMole [Substance Units]"),
      	  					new SelectableItem("mosm", "MilliOsmole [Substance Units]"),
      	  	
      	  					new SelectableItem("meq/m2", "MilliEquivalentsPerSquareMeter [Areic Substance Units]"),
      	  					new SelectableItem("mmol/m2", "MilliMolesPerSquareMeter [Areic Substance Units]"),
      	  	
      	  					new SelectableItem("[sin_i]", "SquareInch [English Area Units]"),
      	  					new SelectableItem("[sft_i]", "SquareFeet [English Area Units]"),
      	  					new SelectableItem("[syd_i]", "SquareYard [English Area Units]"),
      	  					new SelectableItem("mm2", "SquareMilliMeter [SI Area Units]"),
      	  					new SelectableItem("cm2", "SquareCentiMeter [SI Area Units]"),
      	  					new SelectableItem("m2", "SquareMeter [SI Area Units]"),
      	  	
      	  					new SelectableItem("[foz_us]", "FluidOunce [English Volume Units]"),
      	  					new SelectableItem("[cin_i]", "CubicInch [English Volume Units]"),
      	  					new SelectableItem("[cup_us]", "Cup [English Volume Units]"),
      	  					new SelectableItem("[pt_us]", "Pint [English Volume Units]"),
      	  					new SelectableItem("[qt_us]", "Quart [English Volume Units]"),
      	  					new SelectableItem("[gal_us]", "Gallon [English Volume Units]"),
      	  					new SelectableItem("[fdr_us]", "FluidDram [English Volume Units]"),
      	  	
      	  					new SelectableItem("pL", "PicoLiter [SI Volume Units]"),
      	  					new SelectableItem("nL", "NanoLiter [SI Volume Units]"),
      	  					new SelectableItem("uL", "MicroLiter [SI Volume Units]"),
      	  					new SelectableItem("mL", "MilliLiter [SI Volume Units]"),
      	  					new SelectableItem("mL/{h`b}", "MilliLitersPerHeartbeat [SI Volume Units]"),
      	  					new SelectableItem("L", "Liter [SI Volume Units]"),
      	  					new SelectableItem("dL", "DeciLiter [SI Volume Units]"),
      	  					new SelectableItem("cL", "CentiLiter [SI Volume Units]"),
      	  					new SelectableItem("kL", "KiloLiter [SI Volume Units]"),
      	  					new SelectableItem("hL", "HectoLiter [SI Volume Units]"),
      	  	
      	  					new SelectableItem("L.s2/s", "LiterSquareSecondPerSecond [Volume Duration Units]"),
      	  	
      	  					new SelectableItem("/mg", "PerMilliGram [Number Content Units]"),
      	  					new SelectableItem("/g", "PerGram [Number Content Units]"),
      	  					new SelectableItem("/g{creat}", "PerGramCreatinine [Number Content Units]"),
      	  					new SelectableItem("/g{HGB}", "PerGramHemoglobin [Number Content Units]"),
      	  					new SelectableItem("/g{tot`nit}", "PerGramTotalNitrogen [Number Content Units]"),
      	  					new SelectableItem("/g{tot`prot}", "PerGramTotalProtein [Number Content Units]"),
      	  					new SelectableItem("/g{wet`tis}", "PerGramWetTissue [Number Content Units]"),
      	  					new SelectableItem("/kg", "PerKiloGram [Number Content Units]"),
      	  					new SelectableItem("/kg{body`wt}", "PerKiloGramBodyWeight [Number Content Units]"),
      	  	
      	  					new SelectableItem("fmol/mg", "FemtoMolesPerMilliGram [Substance Content Units]"),
      	  					new SelectableItem("nmol/mg", "NanoMolesPerMilliGram [Substance Content Units]"),
      	  					new SelectableItem("umol/mg", "MicroMolesPerMilliGram [Substance Content Units]"),
      	  					new SelectableItem("umol/mg{Cre}", "MicroMolesPerMilliGramCreatinine [Substance Content Units]"),
      	  					new SelectableItem("mol/kg", "MolesPerKiloGram [Substance Content Units]"),
      	  					new SelectableItem("fmol/g", "FemtoMolesPerGram [Substance Content Units]"),
      	  					new SelectableItem("nmol/g", "NanoMolesPerGram [Substance Content Units]"),
      	  					new SelectableItem("nmol/g{Cre}", "NanoMolesPerGramCreatinine [Substance Content Units]"),
      	  					new SelectableItem("umol/g", "MicroMolesPerGram [Substance Content Units]"),
      	  					new SelectableItem("umol/g{Cre}", "MicroMolesPerGramCreatinine [Substance Content Units]"),
      	  					new SelectableItem("umol/g{Hgb}", "MicroMolesPerGramHemoglobin [Substance Content Units]"),
      	  					new SelectableItem("mmol/g", "MilliMolesPerGram [Substance Content Units]"),
      	  					new SelectableItem("osm/kg", "OsmolesPerKiloGram [Substance Content Units]"),
      	  					new SelectableItem("meq/g", "MilliEquivalentsPerGram [Substance Content Units]"),
      	  					new SelectableItem("meq/g{Cre}", "MilliEquivalentsPerGramCreatinine [Substance Content Units]"),
      	  					new SelectableItem("meq/kg", "MilliEquivalentsPerKiloGram [Substance Content Units]"),
      	  	
      	  					new SelectableItem("[iU]/g", "InternationalUnitsPerGram [Arbitrary Concentration Content Units]"),
      	  					new SelectableItem("[iU]/g{Hgb}", "InternationalUnitsPerGramHemoglobin [Arbitrary Concentration Content Units]"),
      	  					new SelectableItem("{Ehrlich_U}/100g", "EhrlichUnitsPer100Gram [Arbitrary Concentration Content Units]"),
      	  					new SelectableItem("[iU]/kg", "InternationalUnitsPerKilogram [Arbitrary Concentration Content Units]"),
      	  	
      	  					new SelectableItem("umol/min/g", "MicroMolesPerMinutePerGram [Substance Rate Content Units]"),
      	  					new SelectableItem("mU/g", "MilliUnitsPerGram [Substance Rate Content Units]"),
      	  					new SelectableItem("mU/g{Hgb}", "MilliUnitsPerGramHemoglobin [Substance Rate Content Units]"),
      	  					new SelectableItem("U/g", "UnitsPerGram [Substance Rate Content Units]"),
      	  					new SelectableItem("U/g{Hgb}", "UnitsPerGramHemoglobin [Substance Rate Content Units]"),
      	  					new SelectableItem("U/g{Cre}", "UnitsPerGramCreatinine [Substance Rate Content Units]"),
      	  					new SelectableItem("mU/mg{Cre}", "MilliUnitsPerMilliGramCreatinine [Substance Rate Content Units]"),
      	  					new SelectableItem("mU/mg", "MilliUnitsPerMilligram [Substance Rate Content Units]"),
      	  					new SelectableItem("kU/g", "KiloUnitsPerGram [Substance Rate Content Units]"),
      	  					new SelectableItem("kat/kg", "KatalPerKilogram [Substance Rate Content Units]"),
      	  	
      	  					new SelectableItem("mL/kg", "MilliLitersPerKiloGram [Volume Content Units]"),
      	  					new SelectableItem("L/kg", "LitersPerKilogram [Volume Content Units]"),
      	  	
      	  					new SelectableItem("kCal/[oz_av]", "KiloCaloriesPerOunce [Energy Content Units]"),
      	  					
      	  					
      	  					new SelectableItem("/m2", "PerSquareMeter [Areic Number Units]"),
      	  	
      	  					new SelectableItem("g/m2", "GramsPerSquareMeter [Areic Mass Units]"),
      	  					new SelectableItem("kg/m2", "KiloGramsPerSquareMeter [Areic Mass Units]"),
      	  					new SelectableItem("ug/m2", "MicroGramsPerSquareMeter [Areic Mass Units]"),
      	  					new SelectableItem("mg/m2", "MilliGramsPerSquareMeter [Areic Mass Units]"),
      	  					new SelectableItem("ng/m2", "NanoGramsPerSquareMeter [Areic Mass Units]"),
      	  	
      	  					new SelectableItem("g.m", "GramMeter [Massive Distance Units]"),
      	  					new SelectableItem("g.m/{hb}", "GramMeterPerHeartbeat [Massive Distance Units]"),
      	  	
      	  					new SelectableItem("g.m/({hb}.m2)", "GramMeterPerHeartbeatPerSquareMeter [Lineic Mass Units]"),
      	  	
      	  					new SelectableItem("kg/mol", "KiloGramsPerMole [Molar Mass Units]"),
      	  					
      	  					new SelectableItem("{Cells}/uL", "CellsPerMicroLiter [Number Concentration Units]"),
      	  					new SelectableItem("{rbc}/uL", "RedBloodCellsPerMicroLiter [Number Concentration Units]"),
      	  					new SelectableItem("10*9/uL", "BillionsPerMicroLiter [Number Concentration Units]"),
      	  					new SelectableItem("/mL", "PerMilliLiter [Number Concentration Units]"),
      	  					new SelectableItem("{Spermatozoa}/mL", "SpermatozoaPerMilliLiter [Number Concentration Units]"),
      	  					new SelectableItem("{Copies}/mL", "CopiesPerMilliLiter [Number Concentration Units]"),
      	  					new SelectableItem("10*3/mL", "ThousandPerMilliLiter [Number Concentration Units]"),
      	  					new SelectableItem("10*3{Copies}/mL", "ThousandCopiesPerMilliLiter [Number Concentration Units]"),
      	  					new SelectableItem("10*6/mL", "MillionPerMilliLiter [Number Concentration Units]"),
      	  					new SelectableItem("10*9/mL", "BillionsPerMilliliter [Number Concentration Units]"),
      	  					new SelectableItem("{cfu}/mL", "ColonyFormingUnitsPerMilliLiter [Number Concentration Units]"),
      	  					new SelectableItem("/dL", "PerDeciLiter [Number Concentration Units]"),
      	  					new SelectableItem("/L", "PerLiter [Number Concentration Units]"),
      	  					new SelectableItem("10*3/L", "ThousandPerLiter [Number Concentration Units]"),
      	  					new SelectableItem("10*6/L", "MillionPerLiter [Number Concentration Units]"),
      	  					new SelectableItem("10*12/L", "TrillionPerLiter [Number Concentration Units]"),
      	  					new SelectableItem("10*9/L", "BillionPerLiter [Number Concentration Units]"),
      	  					
      	  					new SelectableItem("ng/mL{rbc}", "NanoGramsPerMilliLiterRedBloodCells [Mass Concentration Units]"),
      	  					new SelectableItem("mg/mL", "MilliGramsPerMilliLiter [Mass Concentration Units]"),
      	  					new SelectableItem("pg/dL", "PicoGramsPerDeciLiter [Mass Concentration Units]"),
      	  					new SelectableItem("ng/dL", "NanoGramsPerDeciLiter [Mass Concentration Units]"),
      	  					new SelectableItem("ug/dL{rbc}", "MicroGramsPerDeciLiterRedBloodCells [Mass Concentration Units]"),
      	  					new SelectableItem("mg{Phenylketones}/dL", "MilliGramsPhenylketonesPerDeciLiter [Mass Concentration Units]"),
      	  					new SelectableItem("ng/L", "NanoGramsPerLiter [Mass Concentration Units]"),
      	  					new SelectableItem("pg/L", "PicoGramsPerLiter [Mass Concentration Units]"),
      	  					new SelectableItem("mg/L", "MilliGramsPerLiter [Mass Concentration Units]"),
      	  					new SelectableItem("kg/L", "KiloGramsPerLiter [Mass Concentration Units]"),
      	  					new SelectableItem("mg/m3", "MilliGramsPerCubicMeter [Mass Concentration Units]"),
      	  					new SelectableItem("kg/m3", "KiloGramsPerCubicMeter [Mass Concentration Units]"),
      	  					
      	  					new SelectableItem("fmol/mL", "FemtoMolesPerMilliLiter [Substance Concentration Units]"),
      	  					new SelectableItem("pmol/mL", "PicoMolesPerMilliLiter [Substance Concentration Units]"),
      	  					new SelectableItem("nmol/mL", "NanoMolesPerMilliLiter [Substance Concentration Units]"),
      	  					new SelectableItem("umol/mL", "MicroMolesPerMilliLiter [Substance Concentration Units]"),
      	  					new SelectableItem("mol/mL", "MolesPerMilliLiter [Substance Concentration Units]"),
      	  					new SelectableItem("pmol/dL", "PicoMolesPerDeciLiter [Substance Concentration Units]"),
      	  					new SelectableItem("nmol/dL", "NanoMolesPerDeciLiter [Substance Concentration Units]"),
      	  					new SelectableItem("umol/dL", "MicroMolesPerDeciLiter [Substance Concentration Units]"),
      	  					new SelectableItem("mmol/dL", "MilliMolesPerDeciLiter [Substance Concentration Units]"),
      	  					new SelectableItem("mol/L", "MolesPerLiter [Substance Concentration Units]"),
      	  					new SelectableItem("mol/m3", "MolesPerCubicMeter [Substance Concentration Units]"),
      	  					new SelectableItem("ueq/mL", "MicroEquivalentsPerMilliLiter [Substance Concentration Units]"),
      	  					new SelectableItem("meq/mL", "MilliEquivalentPerMilliLiter [Substance Concentration Units]"),
      	  					new SelectableItem("eq/mL", "EquivalentsPerMilliLiter [Substance Concentration Units]"),
      	  					new SelectableItem("{AHG}eq/mL", "AHGEquivalentsPerMilliLiter [Substance Concentration Units]"),
      	  					new SelectableItem("10*6.eq/mL", "MillionEquivalentsPerMilliLiter [Substance Concentration Units]"),
      	  					new SelectableItem("ueq/L", "MicroEquivalentsPerLiter [Substance Concentration Units]"),
      	  					new SelectableItem("eq/L", "EquivalentsPerLiter [Substance Concentration Units]"),
      	  					new SelectableItem("meq/dL", "MilliEquivalentsPerDeciLiter [Substance Concentration Units]"),
      	  					new SelectableItem("mosm/L", "MilliOsmolesPerLiter [Substance Concentration Units]"),
      	  					new SelectableItem("osm/L", "OsmolesPerLiter [Substance Concentration Units]"),
      	  					
      	  					new SelectableItem("{IgGPhospholipid}U/mL", "IgGPhospholipidUnitsPerMilliLiter [Arbitrary Concentration Units]"),
      	  					new SelectableItem("{IgMPhospholipid}U/mL", "IgMPhospholipidUnitsPerMilliLiter [Arbitrary Concentration Units]"),
      	  					new SelectableItem("{ComplementCh50}U/mL", "ComplementCh50UnitsPerMilliLiter [Arbitrary Concentration Units]"),
      	  					new SelectableItem("{IgAPhospholipid}U/mL", "IgAPhospholipidUnitsPerMilliLiter [Arbitrary Concentration Units]"),
      	  					new SelectableItem("{Elisa_U}/mL", "ElisaUnitsPerMilliLiter [Arbitrary Concentration Units]"),
      	  					new SelectableItem("[iU]/mL", "InternationalUnitsPerMilliLiter [Arbitrary Concentration Units]"),
      	  					new SelectableItem("k[iU]/mL", "KiloInternationalUnitsPerMilliLiter [Arbitrary Concentration Units]"),
      	  					new SelectableItem("[iU]/dL", "InternationalUnitsPerDeciLiter [Arbitrary Concentration Units]"),
      	  					new SelectableItem("{Ehrlich_U}/dL", "EhrlichUnitsPerDeciLiter [Arbitrary Concentration Units]"),
      	  					new SelectableItem("m[iU]/L", "MilliInternationalUnitsPerLiter [Arbitrary Concentration Units]"),
      	  	
      	  					new SelectableItem("[pH]", "pH [pH Units]"),
      	  	
      	  					//UCUM_CDE_Unit_of_MeasureQualifier(cid=SNOMEDCT/399152007, expr=[breaths]/min, name=BreathsPerMinute, title=--/min)
      	  					new SelectableItem("{breaths}/min", "BreathsPerMinute"),
      	  	
      	  					new SelectableItem("{beats}/min", "HeartBeatsPerMinute"),
      	  					new SelectableItem("/min", "PerMinute")
      	  			
      	    	};
						
							// The flag is set only after ucumArr has been assigned the finished
							// array, and it is set inside the lock. If constructing any item
							// throws before this point, the flag stays false and ucumArr is not
							// marked ready. A later call then passes both checks again and retries
							// the build.
							ucumArr_isInit = true;
							}
						}
					}
					
				// On the fast path this returns without locking. On the first call it returns the
				// array just built. Every caller after a successful build receives the same
				// instance.
				return ucumArr;
				}
		
		
		/// <summary>
		/// Exposes four refusal-reason entries with the two-digit codes "00" through "03", in
		/// ascending code order. Example: code "02" is "Other", and "03", "Patient decision", comes
		/// after it even though it reads like a sibling of "00". This property keeps no cache and
		/// uses no lock, unlike getUcumArr.
		/// </summary>
		public static SelectableItem[] refusal {
			// Each read runs this getter in full. There is no stored backing array, so two reads
			// never return the same array reference.
			get{
				// A new array and four new items are created on every access. A caller can change
				// the returned array without affecting any other reader, and comparing two reads
				// by reference gives false.
				return new SelectableItem [] {
					new SelectableItem("00", "Parental decision"),
					new SelectableItem("01", "Religious exemption"),
					new SelectableItem("02", "Other"),
					new SelectableItem("03", "Patient decision")
					};
				}
			}
	
		}
	}
