// Stand-in for the Reign social share plugin: writes the shared image to the working directory and prints the texts.
using System;
using System.IO;

namespace Reign {
	public enum SocialShareDataTypes {
		Image_PNG,
		Image_JPG
	}

	public static class SocialManager {
		// SocialScript.cs passes: the screenshot, a file name, a link, the message, a link again.
		public static void Share(byte[] data, string fileName, string link, string message, string secondLink, SocialShareDataTypes type) {
			string path = fileName + ".png";
			if (data != null) {
				File.WriteAllBytes(path, data);
			}
			Console.WriteLine("[share] " + path + " (" + type + "): " + message + " | " + link + " | " + secondLink);
		}
	}
}
