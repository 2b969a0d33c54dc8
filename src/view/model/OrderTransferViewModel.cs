/*
 * Keeps the transfer form as bindable properties that raise PropertyChanged with their own name,
 * and only when the stored value actually changes. MinDate and MaxDate are stored as given, and
 * the model does not check SelectedDate against them.
 */
using System;
using System.ComponentModel;

namespace LORDEREL.view.model
{
	/// <summary>
	/// Transfer form state for OrderTransferPage. The strings start empty rather than null, because
	/// the page checks them with Equals("") before anything is typed.
	/// </summary>
	class OrderTransferViewModel : INotifyPropertyChanged
	{
		/// <summary>
		/// Until set, the DateTime fields hold DateTime.MinValue and the TimeSpan holds zero.
		/// </summary>
		DateTime minDate;
		DateTime maxDate;
		DateTime selectedDate;
		TimeSpan selectedTime;
		string flightCode = "";
		string name = "";
		string email = "";
		string phone = "";
		bool isBusy;

		public event PropertyChangedEventHandler PropertyChanged;

		public DateTime MinDate
		{
			get { return minDate; }
			set
			{
				if (minDate != value)
				{
					minDate = value;
					OnPropertyChanged("MinDate");
				}
			}
		}

		public DateTime MaxDate
		{
			get { return maxDate; }
			set
			{
				if (maxDate != value)
				{
					maxDate = value;
					OnPropertyChanged("MaxDate");
				}
			}
		}

		public DateTime SelectedDate
		{
			get { return selectedDate; }
			set
			{
				if (selectedDate != value)
				{
					selectedDate = value;
					OnPropertyChanged("SelectedDate");
				}
			}
		}

		public TimeSpan SelectedTime
		{
			get { return selectedTime; }
			set
			{
				if (selectedTime != value)
				{
					selectedTime = value;
					OnPropertyChanged("SelectedTime");
				}
			}
		}

		public string FlightCode
		{
			get { return flightCode; }
			set
			{
				// On strings != compares text, so setting "KL123" over "KL123" raises nothing,
				// while setting null over the starting "" does raise.
				if (flightCode != value)
				{
					flightCode = value;
					OnPropertyChanged("FlightCode");
				}
			}
		}

		public string Name
		{
			get { return name; }
			set
			{
				if (name != value)
				{
					name = value;
					OnPropertyChanged("Name");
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

		public string Phone
		{
			get { return phone; }
			set
			{
				if (phone != value)
				{
					phone = value;
					OnPropertyChanged("Phone");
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
		/// Raises the event only when a handler is attached. The name must match the property's
		/// name exactly for bindings to refresh.
		/// </summary>
		protected void OnPropertyChanged(string name)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(name));
		}
	}
}
