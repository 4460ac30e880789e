/*
 * Plain data holder for one entry in a feature viewer: a title, a description, a path or link to
 * its resource, and a flag saying whether that resource is a video.
 */
namespace normeto.libs.FeatureViewer
{
	public class Feature
	{
		private string title;
		private string description;
		private string resource_FilePath;
		private bool isVideo;

		public string Title
		{
			get { return this.title; }
			set { this.title = value; }
		}

		public string Description
		{
			get { return this.description; }
			set { this.description = value; }
		}

		public string Resource_Path
		{
			get { return this.resource_FilePath; }
			set { this.resource_FilePath = value; }
		}

		public bool IsVideo
		{
			get { return this.isVideo; }
			set { this.isVideo = value; }
		}
	}
}
