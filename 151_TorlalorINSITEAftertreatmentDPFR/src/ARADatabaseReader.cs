/*
 * Parses a JSON reference file with DataContractJsonSerializer into one in-memory ARAData object,
 * then answers product lookups and the monitor list from it.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;
using Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer.JSONSerializers;

namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer
{
	internal class ARADatabaseReader
	{
		private ARAData araData;

		private string databasePath;

		public ARADatabaseReader(string ARADatabasePath)
		{
			databasePath = ARADatabasePath;
			string value = File.ReadAllText(GetDatabaseFilePath(ARADatabasePath));
			using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(value)))
			{
				araData = (ARAData)new DataContractJsonSerializer(typeof(ARAData)).ReadObject(stream);
			}
		}

		public Product GetConnectedProductData(string productId)
		{
			// IDs compare as numbers, so "007" matches "7"; int.Parse(productId) runs only for
			// products whose ID parses, and it throws on a non-integer argument. With no match,
			// the product named "unknown" in any letter case is returned, or null if there is
			// none.
			if (!araData.Products.Any((Product p) => int.TryParse(p.ID, out var result) && result == int.Parse(productId)))
			{
				return araData.Products.Find((Product p) => p.Name.ToLower() == "unknown");
			}
			return araData.Products.Find((Product p) => int.TryParse(p.ID, out var result) && result == int.Parse(productId));
		}

		public List<string> GetParametersToMonitorList()
		{
			return araData.ParametersToMonitor;
		}

		private string GetDatabaseFilePath(string path)
		{
			return path;
		}
	}
}
