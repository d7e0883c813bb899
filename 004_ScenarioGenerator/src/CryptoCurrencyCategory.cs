/*
 * Groups process models under a named category for data binding. The abstract base stores a name
 * and a model list, and its setters raise a change notification only when they receive a different
 * string or list reference. The crypto subclass names itself, creates an empty list, then calls
 * initialize, which builds one CryptoCurrencyModel, loads its templates, runs build_new_model and
 * appends it.
 */
using InsuranceHedge;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace ScenarioGenerator
{
	public abstract class ProcessModelCategory : INotifyPropertyChanged 
{
		public event PropertyChangedEventHandler PropertyChanged;
		protected void RaisePropertyChanged(String propertyName)     {
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null) {
				handler(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		protected List<ProcessModel> associatedProcesses_;
		public List<ProcessModel> AssociatedProcesses_ {
			get {
				return associatedProcesses_;
			}
			set {
				if (associatedProcesses_ != value) {
					associatedProcesses_ = value;
					RaisePropertyChanged("AssociatedProcesses_");
				}
			}
		}
		protected string categoryName_;
		public string CategoryName_ {
			get {
				return categoryName_;
			}
			set {
				if (categoryName_ != value) {
					categoryName_ = value;
					RaisePropertyChanged("CategoryName_");
				}
			}
		}
		
		public abstract void initialize();
	}
	
	public class CryptoCategory : ProcessModelCategory {
		public CryptoCategory() {
			CategoryName_ = "Crypto Currency";
			// The list must exist before initialize runs, because initialize appends to it.
			AssociatedProcesses_ = new List<ProcessModel>();

			initialize();
		}
		
		public override void initialize() {
			ProcessModel m = new CryptoCurrencyModel();
		
			m.load_templates();
			m.build_new_model();

			AssociatedProcesses_.Add(m);
		}
	}
}
