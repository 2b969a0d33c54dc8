/*
 * Holds the registration form's state for data binding: a fixed list of company names, the chosen
 * index and name, an activation code, an email and a busy flag. Each setter except the one for the
 * company name stores a new value only when it differs from the old one, and then raises
 * PropertyChanged through one shared helper. Changing the index also copies the matching list
 * entry into the company name, so both stay in step.
 */
using System.ComponentModel;
using System.Collections.Generic;
using Xamarin.Forms;

namespace LORDEREL
{
	/// <summary>
	/// Property change notices go out through INotifyPropertyChanged, so a bound view can refresh
	/// when one of these values changes.
	/// </summary>
	class RegistrationPageViewModel : INotifyPropertyChanged
	{
		/// <summary>
		/// Filled once in the constructor and exposed only through a getter, so the index and the
		/// list keep the same order.
		/// </summary>
		List<string> companies = new List<string>();
		/// <summary>
		/// Stays null until an index is first chosen.
		/// </summary>
		string selectedCompany;
		/// <summary>
		/// Starts at -1, which matches no list entry, so nothing is selected at first.
		/// </summary>
		int companiesSelectedIndex = -1;
		string activationCode;
		/// <summary>
		/// Starts as an empty string rather than null, unlike the activation code.
		/// </summary>
		string email = "";
		/// <summary>
		/// Like the other flags and fields, this is changed only through its property so that
		/// listeners are told.
		/// </summary>
		bool isBusy;

		public event PropertyChangedEventHandler PropertyChanged;

		public List<string> Companies
		{ get { return companies; } }

		/// <summary>
		/// Setting this raises no notice, so a bound view is not told when the name changes.
		/// </summary>
		public string SelectedCompany
		{
			get { return selectedCompany; }
			set { selectedCompany = value; }
		}

		public int CompaniesSelectedIndex
		{
			get { return companiesSelectedIndex; }
			set
			{
				// Skipping equal values stops a bound control from sending the same index back in
				// an endless loop of updates.
				if (companiesSelectedIndex != value)
				{
					companiesSelectedIndex = value;
					OnPropertyChanged("CompaniesSelectedIndex");
					// Runs after the notice and reads from the list, so the new index must be
					// between 0 and Count - 1. For example, an index of 2 gives "Member Company
					// 03".
					SelectedCompany = Companies[companiesSelectedIndex];
				}
			}
		}

		public string ActivationCode
		{
			get { return activationCode; }
			set
			{
				// String comparison here is by value, so setting the same text again raises no
				// event.
				if (activationCode != value)
				{
					activationCode = value;
					OnPropertyChanged("ActivationCode");
				}
			}
		}

		public string Email
		{
			get { return email; }
			set
			{
				if (email != value)
				{
					email = value;
					OnPropertyChanged("Email");
				}
			}
		}

		public bool IsBusy
		{
			get { return isBusy; }
			set
			{
				if (isBusy != value)
				{
					isBusy = value;
					OnPropertyChanged("IsBusy");
				}
			}
		}

		/// <summary>
		/// Adds 94 entries in display order, with index 0 through 92 for the numbered companies and
		/// 93 for the last one.
		/// </summary>
		public RegistrationPageViewModel()
		{
			companies.Add("Member Company 01");
			companies.Add("Member Company 02");
			companies.Add("Member Company 03");
			companies.Add("Member Company 04");
			companies.Add("Member Company 05");
			companies.Add("Member Company 06");
			companies.Add("Member Company 07");
			companies.Add("Member Company 08");
			companies.Add("Member Company 09");
			companies.Add("Member Company 10");
			companies.Add("Member Company 11");
			companies.Add("Member Company 12");
			companies.Add("Member Company 13");
			companies.Add("Member Company 14");
			companies.Add("Member Company 15");
			companies.Add("Member Company 16");
			companies.Add("Member Company 17");
			companies.Add("Member Company 18");
			companies.Add("Member Company 19");
			companies.Add("Member Company 20");
			companies.Add("Member Company 21");
			companies.Add("Member Company 22");
			companies.Add("Member Company 23");
			companies.Add("Member Company 24");
			companies.Add("Member Company 25");
			companies.Add("Member Company 26");
			companies.Add("Member Company 27");
			companies.Add("Member Company 28");
			companies.Add("Member Company 29");
			companies.Add("Member Company 30");
			companies.Add("Member Company 31");
			companies.Add("Member Company 32");
			companies.Add("Member Company 33");
			companies.Add("Member Company 34");
			companies.Add("Member Company 35");
			companies.Add("Member Company 36");
			companies.Add("Member Company 37");
			companies.Add("Member Company 38");
			companies.Add("Member Company 39");
			companies.Add("Member Company 40");
			companies.Add("Member Company 41");
			companies.Add("Member Company 42");
			companies.Add("Member Company 43");
			companies.Add("Member Company 44");
			companies.Add("Member Company 45");
			companies.Add("Member Company 46");
			companies.Add("Member Company 47");
			companies.Add("Member Company 48");
			companies.Add("Member Company 49");
			companies.Add("Member Company 50");
			companies.Add("Member Company 51");
			companies.Add("Member Company 52");
			companies.Add("Member Company 53");
			companies.Add("Member Company 54");
			companies.Add("Member Company 55");
			companies.Add("Member Company 56");
			companies.Add("Member Company 57");
			companies.Add("Member Company 58");
			companies.Add("Member Company 59");
			companies.Add("Member Company 60");
			companies.Add("Member Company 61");
			companies.Add("Member Company 62");
			companies.Add("Member Company 63");
			companies.Add("Member Company 64");
			companies.Add("Member Company 65");
			companies.Add("Member Company 66");
			companies.Add("Member Company 67");
			companies.Add("Member Company 68");
			companies.Add("Member Company 69");
			companies.Add("Member Company 70");
			companies.Add("Member Company 71");
			companies.Add("Member Company 72");
			companies.Add("Member Company 73");
			companies.Add("Member Company 74");
			companies.Add("Member Company 75");
			companies.Add("Member Company 76");
			companies.Add("Member Company 77");
			companies.Add("Member Company 78");
			companies.Add("Member Company 79");
			companies.Add("Member Company 80");
			companies.Add("Member Company 81");
			companies.Add("Member Company 82");
			companies.Add("Member Company 83");
			companies.Add("Member Company 84");
			companies.Add("Member Company 85");
			companies.Add("Member Company 86");
			companies.Add("Member Company 87");
			companies.Add("Member Company 88");
			companies.Add("Member Company 89");
			companies.Add("Member Company 90");
			companies.Add("Member Company 91");
			companies.Add("Member Company 92");
			companies.Add("Member Company 93");
			// Comes last, so a choice outside the numbered list is always the final index.
			companies.Add("Other");
		}

		/// <summary>
		/// Every notifying setter passes its own property name as a literal string, so renaming a
		/// property means changing that string too.
		/// </summary>
		protected void OnPropertyChanged(string name)
		{
			// With no subscribers the event is null, so no event is raised.
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(name));
		}
	}
}
