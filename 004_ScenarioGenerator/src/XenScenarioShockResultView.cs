/*
 * Groups the results of one scenario run by shock into ScenarioShockResult objects, each holding
 * one ProcessResult per process and one ProcessCalculationResult per calculation. buildResults
 * derives that tree from ProcessModelList_, and CreateFromDAO derives it from rows of the scenario
 * results table.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ScenarioGenerator
{
	public class ScenarioShockResult : IView
	{
		public DateTime ReferenceDate_
		{
			get;
			set;
		}

		public string ScenarioID_
		{
			get;
			set;
		}

		public string ShockName_
		{
			get;
			set;
		}

		public int T_Count_
		{
			get;
			set;
		}

		public int ScenNum_
		{
			get;
			set;
		}

		public List<ProcessModel> ProcessModelList_
		{
			get;
			set;
		}

		public List<ProcessResult> ProcessResultList_
		{
			get;
			set;
		}

		public ScenarioShockResult()
		{
			ProcessResultList_ = new List<ProcessResult>();
		}

		/// <summary>
		/// ProcessModelList_ must be set first, because the constructor leaves it null. Each
		/// process gets a first calculation named Name_ + "_VALUE", followed by one per
		/// AdditionalCalculationItem ID_, all sized by T_Count_.
		/// </summary>
		public void buildResults()
		{
			// Cleared so that a rebuild replaces the tree instead of adding to it.
			ProcessResultList_.Clear();

			foreach (ProcessModel pm in ProcessModelList_)
			{
				ProcessResult psr = new ProcessResult(this, pm.Name_);
				ProcessCalculationResult pcr = new ProcessCalculationResult(psr, pm.Name_ + "_VALUE", T_Count_);
				psr.ProcessCalculationResultList_.Add(pcr);

				foreach (AdditionalCalculationItem aci in pm.CalculationList_)
				{
					ProcessCalculationResult pcr1 = new ProcessCalculationResult(psr, aci.ID_, T_Count_);
					psr.ProcessCalculationResultList_.Add(pcr1);
				}
				ProcessResultList_.Add(psr);
			}
		}

		public System.Windows.Controls.Control view()
		{
			ShockedResultResultView ssr = new ShockedResultResultView();

			ssr.read_shocked_result(this);

			return ssr;
		}

		/// <summary>
		/// Returns one result per distinct SHOCK_NAME among rows matching scenarioID, the reference
		/// date as yyyyMMdd and GEN_TYPE 1000; no matching rows give an empty list. ScenNum_ and
		/// ProcessModelList_ are not set on the results.
		/// </summary>
		public static List<ScenarioShockResult> CreateFromDAO(DateTime refDate, string scenarioID)
		{
			List<ScenarioShockResult> shockedResults = new List<ScenarioShockResult>();

			DatabaseLayer.clsSCENARIO_RESULTS_TB daoScenarioShockResults = new DatabaseLayer.clsSCENARIO_RESULTS_TB();

			List<DatabaseLayer.clsSCENARIO_RESULTS_TB> scenarioResultDAOList = new List<DatabaseLayer.clsSCENARIO_RESULTS_TB>();

			daoScenarioShockResults.SCENARIO_ID = scenarioID;
			daoScenarioShockResults.REF_DT = refDate.ToString("yyyyMMdd");
			daoScenarioShockResults.GEN_TYPE = 1000;

			System.Data.DataTable dataTable = daoScenarioShockResults.Select();
			foreach (System.Data.DataRow dr in dataTable.Select())
			{
				scenarioResultDAOList.Add(DatabaseLayer.clsSCENARIO_RESULTS_TB.Create(dr));
			}

			var shockGroups =
				from dao in scenarioResultDAOList
				group dao by dao.SHOCK_NAME into result
				select result;

			foreach (var shockGroup in shockGroups)
			{
				ScenarioShockResult sr = new ScenarioShockResult();
				sr.ShockName_ = shockGroup.Key;
				sr.ReferenceDate_ = refDate;
				sr.ScenarioID_ = scenarioID;
				// T_Count_ is taken from the group's first row, while each calculation below takes
				// its own row's T_COUNT.
				sr.T_Count_ = shockGroup.First().T_COUNT;

				// Within a shock, rows sharing REF_INDEX_CD form one ProcessResult, and each row
				// becomes one calculation named by its CALCULATION; groups come out in the order
				// their key first appears.
				var processGroups =
					from pr in shockGroup
					group pr by pr.REF_INDEX_CD into outResult
					select outResult;

				foreach (var processGroup in processGroups)
				{
					ProcessResult processShockResult = new ProcessResult(sr, processGroup.Key);

					foreach (DatabaseLayer.clsSCENARIO_RESULTS_TB r in processGroup)
					{
						ProcessCalculationResult ac = new ProcessCalculationResult(processShockResult, r.CALCULATION, r.T_COUNT);
						processShockResult.ProcessCalculationResultList_.Add(ac);
					}

					sr.ProcessResultList_.Add(processShockResult);
				}

				shockedResults.Add(sr);
			}

			return shockedResults;
		}
	}

	public class ScenarioShockResults
	{
		public ScenarioShockResults()
		{
			ShockResults_ = new List<ScenarioShockResult>();
		}

		public List<ScenarioShockResult> ShockResults_
		{
			get;
			set;
		}
	}
}
