/*
 * Builds a submission document from nested objects and serializes it with XmlSerializer. The
 * document holds file audit data, a registry and a measure group, and the measure group wraps one
 * provider with a list of measures. The constructors fill in defaults: today's date, the current
 * time, the creator "EHR", version "1.0", file 1 of 1, method "A" and waiver "Y". ToString
 * serializes the whole graph and then swaps underscores for hyphens, so a field such as
 * create_date is written as create-date.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace normeto.libs
{
	[XmlRoot (ElementName = "submission")]
	public class PQRI_Submission
	{
		public FileAuditData fileAuditData;
		public Registry registry;
		public MeasureGroup measureGroup;

		public PQRI_Submission() : base()
		{
			this.fileAuditData = new FileAuditData();
			this.registry = new Registry();
			this.measureGroup = new MeasureGroup();
		}

		// xml serializer doesn't like hyphens in xml element names
		public override string ToString()
		{
			var s = new XmlSerializer(this.GetType());
			var textWriter = new StringWriter();
			
			s.Serialize(textWriter, this);
			// The replacement runs over the whole serialized text, values included, so an
			// underscore inside any string value also becomes a hyphen.
			return textWriter.ToString().Replace("_", "-");
		}


        [XmlRoot(ElementName = "file-audit-data")]
        public class FileAuditData
        {
            public string create_date;
            public string create_time;
            public string create_by;
            public string version;
            public int file_number;
            public int number_of_files;

            public FileAuditData() : base()
            {
                // The date is written as two-digit month, two-digit day and four-digit year joined
                // by hyphens; the time uses the 24-hour clock.
                this.create_date = DateTime.Today.ToString("MM-dd-yyyy");
                this.create_time = DateTime.Now.ToString("HH:mm");
                this.create_by = "EHR";
                this.version = "1.0";
                this.file_number = 1;
                this.number_of_files = 1;
            }
        }

		public class Registry
		{
			public string registry_name;
			public long registry_id;
			public string submission_method;

            public Registry () : base()
			{
				this.submission_method = "A";
			}

        }

        [XmlRoot(ElementName = "measure-group")]
        public class MeasureGroup
        {
            public Provider provider;

            public MeasureGroup() : base()
            {
                this.provider = new Provider();
            }
        }

        public class Provider
        {
			public string npi;
			public string tin;
			public string waiver_signed;
			public string encounter_from_date;
			public string encounter_to_date;

			public List<PqriMeasure> pqriMeasure;

            public Provider()
            {
                this.pqriMeasure = new List<PqriMeasure>();
                this.waiver_signed = "Y";
            }
        }

        [XmlRoot(ElementName = "pqri-measure")]
        public class PqriMeasure
        {
			public int pqri_measure_number;
			public int eligible_instances;
			public int meets_performance_instances;
			public int performance_exclusion_instances;
			public int performance_not_met_instances;
			public string reporting_rate;
			public string performance_rate;

			public PqriMeasure()
			{
			}

			public string getReportingRate()
			{
				// The sum is taken in int and widened to long, so the multiply by 10000 below is
				// done in long.
				long reportedOut = this.meets_performance_instances + this.performance_exclusion_instances + 
						this.performance_not_met_instances;
				
				// Gives reported instances per eligible instance, scaled by 10000 with integer
				// division: 3 met + 1 excluded + 1 not met = 5 of 8 eligible gives 50000 / 8 =
				// 6250. Zero eligible_instances throws DivideByZeroException.
				return NORMETOAdmin.displayMoney(reportedOut * 10000/this.eligible_instances, false);
			}

			public string getPerformanceRate()
			{
				// Exclusions are removed from the denominator: 6 met out of 10 eligible with 2
				// excluded gives 60000 / 8 = 7500. The multiply is done in int before widening,
				// and eligible equal to excluded divides by zero.
				long meetsOut = this.meets_performance_instances * 10000 / (this.eligible_instances - 
						this.performance_exclusion_instances);
				
				return NORMETOAdmin.displayMoney(meetsOut, false);
			}

        }
	}

}
