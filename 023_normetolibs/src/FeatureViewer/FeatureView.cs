/*
 * Groups a titled list of Feature entries; Features stays null until assigned, and an assigned
 * list is stored as given.
 */
using System.Collections.Generic;

namespace normeto.libs.FeatureViewer
{
	public class FeatureView
	{
		private string title;
		private List<Feature> features;

		public string Title
		{
			get { return this.title; }
			set { this.title = value; }
		}

		public List<Feature> Features
		{
			get { return this.features; }
			set { this.features = value; }
		}
	}
}
