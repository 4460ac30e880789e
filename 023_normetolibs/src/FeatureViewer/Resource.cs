/*
 * Holds prebuilt FeatureView instances, one per page, each pairing a heading with its Feature
 * entries. Each one is a public static field created once, when the class is first used, so every
 * caller reads, and can modify, the same view object and the same list.
 */
using System.Collections.Generic;

namespace normeto.libs.FeatureViewer
{
	public static class Resource
	{
		/// <summary>
		/// A single-entry view whose resource path is a web link, with IsVideo set.
		/// </summary>
		public static FeatureView PatientsPage = new FeatureView
		{
			Title = "Patients Page Helpful Resources",
			Features = new List<Feature>()
			{
				new Feature()
				{
					Title = "Introduction",
					Description = "Basic training video for the Patients Page.",
					Resource_Path = "https://www.youtube.com/watch?v=ZJl4xxftlTo&t",
					IsVideo = true
				}
			}
		};

		public static FeatureView BillingPage = new FeatureView
		{
			Title = "Billing Page Helpful Resources",
			Features = new List<Feature>()
			{
				new Feature()
				{
					Title = "Introduction",
					Description = "Basic training video for the Billing Page.",
					Resource_Path = "https://www.youtube.com/watch?v=pC6SVbhMvuY",
					IsVideo = true
				},
								new Feature()
				{
					Title = "Invoices & Claims",
					Description = "How to create, update, and manage both invoices and claims.",
					Resource_Path = "https://www.youtube.com/watch?v=er1dpa_9RbQ",
					IsVideo = true
				}
	
				
			}
		};

		/// <summary>
		/// These entries use local drive paths instead of web links, with IsVideo set to true as in
		/// the other views, so code reading Resource_Path must handle both forms.
		/// </summary>
		public static FeatureView SchedulePage = new FeatureView 
		{
			Title = "What's New With the Schedule Page?",
			Features = new List<Feature> ()
			{
				new Feature()
				{
					Title = "Appointments - Drag and Drop",
					Description = "Holding down Cntrl and Left Mouse Click allows you to drag and drop appointments to different doctors or time slots.",
					Resource_Path = @"D:\Software\Recording Software\LICEcap\Recorded Gifs\Complete\Drag and Drop.GIF",
					IsVideo = true
				},
				new Feature()
				{
					Title = "Admin Page - Custom Increment",
					Description = "Employees can now have custom increments and will default to the Companies increments.",
					Resource_Path = @"D:\Software\Recording Software\LICEcap\Recorded Gifs\Complete\Admin Page- Schedule - Custom Increment.GIF",
					IsVideo = true
				}
			}
		};
	}
}
