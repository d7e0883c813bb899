/*
 * Parses the PROCESSINFO tag's sections and turns each one into its concrete type. casting_section
 * chooses the class from the section name and, for PROCESS sections, compares the upper-cased
 * type() with the names of ProcessModel.ModelType members. CORRELATION and CALIBRATIONTOOL get
 * their own classes, and other names become UnKnownSection. read_input keeps sections in input
 * order in SectionList_, except that each CALIBRATIONTOOL section is moved into the calibration
 * tool list of the section before it, which therefore has to be a ProcessModel.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace ScenarioGenerator
{
	public class ProcessInfoTag : Tag
	{
		public ProcessInfoTag()
		{
			// SectionList_ starts as an empty collection, so it is not null before read_input
			// runs.
			TagName_ = "PROCESSINFO";
			SectionList_ = new ObservableCollection<Section>();
		}

		/// <summary>
		/// Each call assigns a new collection instead of clearing the old one, so anything still
		/// holding the previous collection keeps the previous sections.
		/// </summary>
		public override void read_input(string infoStr)
		{
			List<Section> temp = get_section(infoStr);

			SectionList_ = new ObservableCollection<Section>();

			SectionKeyDefinitionCheck t = new SectionKeyDefinitionCheck();

			for (int i = 0; i < temp.Count; i++)
			{
				// The name is compared after ToUpper, so it matches in any case.
				switch (temp[i].SectionName_.ToUpper())
				{
					case "CALIBRATIONTOOL":
						// Last() is the latest section kept so far. A CALIBRATIONTOOL section that
						// comes first makes Last throw InvalidOperationException on the empty
						// list, and one that follows a non-process section such as CORRELATION
						// fails the cast. Consecutive tool sections all go to the same process.
						ProcessModel p = (ProcessModel)SectionList_.Last();
						// The cast relies on casting_section having made this section a
						// CalibrationTool; tool sections are never added to SectionList_
						// themselves.
						p.MarketConsistentCalibrationViewModel_.ParameterData_.CalibrationToolList_.Add((CalibrationTool)temp[i]);
						break;
					default:
						SectionList_.Add(temp[i]);
						break;
				}
			}
		}


		/// <summary>
		/// Returns a new object of the matching class after passing it the parsed section through
		/// copy, or the section itself when a PROCESS type matches no branch.
		/// </summary>
		protected override Section casting_section(Section section)
		{
			switch (section.SectionName_.ToUpper())
			{
				case "PROCESS":
					// type() is upper-cased, so "hullwhite1f" and "HullWhite1F" select the same
					// model, and each branch compares it with an upper-cased enum member name.
					string processType = section.type().ToUpper();

					if (processType == nameof(ProcessModel.ModelType.HullWhite1F).ToUpper() ||
						processType == ProcessModel.ModelType.HullWhite1F.ToString().ToUpper())
					{
						// Each branch creates the matching model, calls its copy with the section
						// and returns it.
						HullWhite1FactorModel hw1f = new HullWhite1FactorModel();
						hw1f.copy(section);
						return hw1f;
					}
					else if (processType == nameof(ProcessModel.ModelType.BK1F).ToUpper() ||
						processType == ProcessModel.ModelType.BK1F.ToString().ToUpper())
					{
						BK1FModel bk1f = new BK1FModel();
						bk1f.copy(section);
						return bk1f;
					}
					else if (processType == nameof(ProcessModel.ModelType.G2Ext).ToUpper() ||
						processType == ProcessModel.ModelType.G2Ext.ToString().ToUpper())
					{
						G2ExtModel g2pp = new G2ExtModel();
						g2pp.copy(section);
						return g2pp;
					}
					else if (processType == nameof(ProcessModel.ModelType.ExpVasicek1F).ToUpper() ||
						processType == ProcessModel.ModelType.ExpVasicek1F.ToString().ToUpper())
					{
						ExpVasicek1FModel expv1f = new ExpVasicek1FModel();
						expv1f.copy(section);
						return expv1f;
					}
					else if (processType == nameof(ProcessModel.ModelType.Vasicek1F).ToUpper() ||
						processType == ProcessModel.ModelType.Vasicek1F.ToString().ToUpper())
					{
						Vasicek1FModel v1f = new Vasicek1FModel();
						v1f.copy(section);
						return v1f;
					}
					else if (processType == nameof(ProcessModel.ModelType.CIR1F).ToUpper() ||
						processType == ProcessModel.ModelType.CIR1F.ToString().ToUpper())
					{
						CIR1FModel c1f = new CIR1FModel();
						c1f.copy(section);
						return c1f;
					}
					else if (processType == nameof(ProcessModel.ModelType.CIR1FExt).ToUpper() ||
						processType == ProcessModel.ModelType.CIR1F.ToString().ToUpper())
					{
						CIR1FExtModel c1fe = new CIR1FExtModel();
						c1fe.copy(section);
						return c1fe;
					}
					else if (processType == nameof(ProcessModel.ModelType.GBM).ToUpper() ||
						processType == ProcessModel.ModelType.GBM.ToString().ToUpper())
					{
						GBMViewModel gbm = new GBMViewModel();
						gbm.copy(section);
						return gbm;
					}
					else if (processType == nameof(ProcessModel.ModelType.GBM_Const).ToUpper() ||
						processType == ProcessModel.ModelType.GBM_Const.ToString().ToUpper())
					{
						GBMConstViewModel gbmconst = new GBMConstViewModel();
						gbmconst.copy(section);
						return gbmconst;
					}
					else if (processType == nameof(ProcessModel.ModelType.GBM_LocalVol).ToUpper() ||
						processType == ProcessModel.ModelType.GBM_LocalVol.ToString().ToUpper())
					{
						GBMLocalVolViewModel gbmlocalvol = new GBMLocalVolViewModel();
						gbmlocalvol.copy(section);
						return gbmlocalvol;
					}
					else if (processType == nameof(ProcessModel.ModelType.CEV).ToUpper() ||
						processType == ProcessModel.ModelType.CEV.ToString().ToUpper())
					{
						CEVViewModel cev = new CEVViewModel();
						cev.copy(section);
						return cev;
					}
					else if (processType == nameof(ProcessModel.ModelType.CEV_Const).ToUpper() ||
						processType == ProcessModel.ModelType.CEV_Const.ToString().ToUpper())
					{
						CEVConstViewModel cevconst = new CEVConstViewModel();
						cevconst.copy(section);
						return cevconst;
					}
					else if (processType == nameof(ProcessModel.ModelType.CEV_LocalVol).ToUpper() ||
						processType == ProcessModel.ModelType.CEV_LocalVol.ToString().ToUpper())
					{
						CEVLocalVolViewModel cevlocalvol = new CEVLocalVolViewModel();
						cevlocalvol.copy(section);
						return cevlocalvol;
					}
					else if (processType == nameof(ProcessModel.ModelType.GarmanKohlhagen).ToUpper() ||
						processType == ProcessModel.ModelType.GarmanKohlhagen.ToString().ToUpper())
					{
						GKViewModel gkviewmodel = new GKViewModel();
						gkviewmodel.copy(section);
						return gkviewmodel;
					}
					else if (processType == nameof(ProcessModel.ModelType.Heston).ToUpper() ||
						processType == ProcessModel.ModelType.Heston.ToString().ToUpper())
					{
						HestonViewModel hestonViewModel = new HestonViewModel();
						hestonViewModel.copy(section);
						return hestonViewModel;
					}
					else if (processType == nameof(ProcessModel.ModelType.CryptoCurrency).ToUpper() ||
						processType == ProcessModel.ModelType.CryptoCurrency.ToString().ToUpper())
					{
						CryptoCurrencyModel cryptoCurrencyModel = new CryptoCurrencyModel();
						cryptoCurrencyModel.copy(section);
						return cryptoCurrencyModel;
					}
					else if (processType == nameof(ProcessModel.ModelType.HybridGBM).ToUpper() ||
						processType == ProcessModel.ModelType.HybridGBM.ToString().ToUpper())
					{
						HybridGBMModel hybridGBM = new HybridGBMModel();
						hybridGBM.copy(section);
						return hybridGBM;
					}


					// A PROCESS type that matches no branch reaches this break and is returned
					// unchanged as a plain Section, not as UnKnownSection.
					break;
				default:
					// Unlike the switch key, the correlation name is compared without upper-casing,
					// so only its exact upper-case spelling is recognised. Any other spelling of it,
					// or any other name, becomes UnKnownSection.
					if (section.SectionName_ == "CORRELATION")
					{
						CorrelationInfo corInfo = new CorrelationInfo();
						corInfo.copy(section);
						return corInfo;
					}
					if (section.SectionName_.ToUpper() == "CALIBRATIONTOOL")
					{
						// The type test is case-sensitive: only exactly "SWAPTION" gives a
						// SwaptionCalibrationTool, and every other type, "swaption" included,
						// gives a CapCalibrationTool.
						CalibrationTool calTool = section.type() == "SWAPTION" ? (CalibrationTool)new SwaptionCalibrationTool() : new CapCalibrationTool();
						calTool.copy(section);
						// editor_build is called only after copy has been given the section.
						calTool.editor_build();
						return calTool;
					}
					UnKnownSection unKnow = new UnKnownSection();
					unKnow.copy(section);
					return unKnow;
			}

			return section;
		}
	}
}
