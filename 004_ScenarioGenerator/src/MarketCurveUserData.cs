/*
 * Reads a yield-curve JSON file from the user data folder and returns its tenor and rate points as
 * a YieldTsCurve.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.IO;
using System.Linq;

namespace ScenarioGenerator
{
	/// <summary>
	/// 금리 시장 데이터
	/// </summary>
	public abstract class MarketCurveUserData : IFileUserData
	{
		public MarketCurveUserData()
		{
			// The folder is fixed when the object is built, so later changes to
			// SystemVariable.UserDataPath_ do not move it.
			DataDir_ = new System.IO.DirectoryInfo(SystemVariable.UserDataPath_ + "\\yield\\curves");
		}

		public YieldTsCurve get_last_data(string curve_name ="")
		{
			YieldTsCurve yieldcurve = new YieldTsCurve();

            if (curve_name =="")
            {
                // An empty name selects the "irskrw" file.
                curve_name = "irskrw";
            }

			string filepath = this.DataDir_.FullName + "\\"+curve_name+".json";
			
			JObject parser;
			using (StreamReader streamer = new StreamReader(filepath))
			{
				parser = JObject.Parse(streamer.ReadToEnd());
			}

			JObject marketdata = (JObject)parser["data"];
			// Takes the value of the first property under "data", whatever its key, and reads its
			// "values" array, each element giving a "tenor" and a "value".
			JObject keys = (JObject)(marketdata.First.First);
			foreach(JToken child in keys["values"])
			{
				YieldTsCurveData data = new YieldTsCurveData();
				data.Tenor_ = (string)child["tenor"];
				// Points are appended in the order they appear in the file.
				data.Rate_ = (double)child["value"];

				yieldcurve.YieldTsCurveData_.Add(data);
			}
			return yieldcurve;
		}
    }
}
