/*
 * Parses the shock tag's sections and passes each to check_section in input order; casting_section
 * turns PROCESSSHOCK and VARIABLESHOCK sections, in any case, into ProcessShock and VariableShock
 * and returns every other section unchanged.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;

namespace ScenarioGenerator
{
	public class ShockInfoTag : Tag
	{
		public override void read_input(string infoStr)
		{
			List<Section> temp = get_section(infoStr);

			SectionList_ = new ObservableCollection<Section>();

			SectionKeyDefinitionCheck t = new SectionKeyDefinitionCheck();
			foreach(Section tsec in temp){
				SectionList_.Add(tsec);
				t.check_section(tsec);
			}
		}

		protected override Section casting_section(Section section)
		{
			switch (section.SectionName_.ToUpper())
			{
				case "PROCESSSHOCK":
					ProcessShock psh = new ProcessShock();
					psh.copy(section);
					return psh;
				case "VARIABLESHOCK":
					VariableShock vsh = new VariableShock();
					vsh.copy(section);
					return vsh;
			}

			return section;
		}
	}
}
