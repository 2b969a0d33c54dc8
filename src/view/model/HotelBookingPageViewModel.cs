/*
 * Keeps the booking form's values as bindable properties. Each setter stores a new value and
 * raises PropertyChanged with that property's own name, while assigning the value already held
 * raises nothing. Bound controls and listeners therefore hear about real changes only.
 */
using System.ComponentModel;

namespace LORDEREL.view.model
{
	/// <summary>
	/// Booking form state for HotelBookingPage: the two nights, the person count index and the email.
	/// </summary>
	class HotelBookingPageViewModel : INotifyPropertyChanged
	{
		bool dayBeforeSelected;
		bool dayAfterSelected;
		int selectedIndexNoPersons;
		string email;
		bool isBusy;

		public event PropertyChangedEventHandler PropertyChanged;

		public bool DayBeforeSelected
		{
			get { return dayBeforeSelected; }
			set
			{
				if (dayBeforeSelected != value)
				{
					dayBeforeSelected = value;
					OnPropertyChanged("DayBeforeSelected");
				}
			}
		}

		public bool DayAfterSelected
		{
			get { return dayAfterSelected; }
			set
			{
				if (dayAfterSelected != value)
				{
					dayAfterSelected = value;
					OnPropertyChanged("DayAfterSelected");
				}
			}
		}

		/// <summary>
		/// Holds an index, not a count of persons; a new model starts it at 0.
		/// </summary>
		public int SelectedIndexNoPersons
		{
			get { return selectedIndexNoPersons; }
			set
			{
				if (selectedIndexNoPersons != value)
				{
					selectedIndexNoPersons = value;
					OnPropertyChanged("SelectedIndexNoPersons");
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
		/// Raises the event only when a handler is attached. The name passed must match the
		/// property's name exactly, or bindings to that property never update.
		/// </summary>
		protected void OnPropertyChanged(string name)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(name));
		}
	}
}
