/*
 * Holds one bird scale's displayed weight and status, keeping only data elements whose address
 * matches this item's base address. TryUpdate turns a weight reading into a UI value and a status
 * reading into ScaleStatus, which selects one of three state images. SetupDataItem sets icon
 * visibility from the scale count and picks which tab image is active from the item's own
 * position. The visibility properties raise PropertyChanged only when their value changes, and
 * ScaleWeight raises it on every update. ScaleState and the tab images raise no notification.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using API.Mobile.CT3.Annotations;
using LanriLin.Communication.Facp;
using static Valroza.CT3.UI.Application.Model.Addresses.House.BirdWeigher;

namespace API.Mobile.CT3.Model.CurrentConditions
{
	public class ScaleReadOutCarouselItem : INotifyPropertyChanged
	{
		private bool _movingStateIsVisible;
		private bool _stableStateIsVisible;
		private bool _birdStateIsVisible;
		private bool _iconVisible;

		public ScaleReadOutCarouselItem(uint index)
		{		
			// Index 0 keeps the root's third segment; any other index overwrites it, and
			// Convert.ToUInt16 throws for values above 65535.
			BaseAddress = new DataElementAddress(BirdScale.Root);

			if (index != 0)
			{
				BaseAddress[2].Index = Convert.ToUInt16(index);
			}

			// Index is one-based: constructor index 0 gives Index 1.
			Index = index + 1;

			// Only indexes 0 and 1 get a name; any other index leaves ScaleName null.
			if (index == 0)
			{
				ScaleName = API.Mobile.CT3.Resx.AppResources.CurrentConditions_BirdData_Weight_Scale1;
			}
			else if (index == 1)
			{
				ScaleName = API.Mobile.CT3.Resx.AppResources.CurrentConditions_BirdData_Weight_Scale2;
			}
		}

		public ScaleStatus ScaleState { get; private set; }
		public double ScaleWeight { get; private set; }

		public bool MovingStateIsVisible
		{
			get => _movingStateIsVisible;
			private set
			{
				if (value == _movingStateIsVisible)
					return;

				_movingStateIsVisible = value;
				OnPropertyChanged();
			}
		}

		public bool StableStateIsVisible
		{
			get => _stableStateIsVisible;
			private set
			{
				if (value == _stableStateIsVisible)
					return;

				_stableStateIsVisible = value;
				OnPropertyChanged();
			}
		}

		public bool BirdStateIsVisible
		{
			get => _birdStateIsVisible;
			private set
			{
				if (value == _birdStateIsVisible)
					return;

				_birdStateIsVisible = value;
				OnPropertyChanged();
			}
		}

		public bool IconVisible
		{
			get => _iconVisible;
			private set
			{
				if (value == _iconVisible)
					return;

				_iconVisible = value;
				OnPropertyChanged();
			}
		}

		public string StableImageName => "scalestable.png";
		public string MovingImageName => "scalemoving.png";
		public string BirdImageName => "scalebird.png";

		public string TabImage1 { get; private set; }
		public string TabImage2 { get; private set; }
		public string ScaleName { get; }

		private IDataElementAddress BaseAddress { get; }
		private uint Index { get; }

		public void TryUpdate(IDataElement dataElement, bool first, bool last)
		{
			// Elements whose leading address segments differ from BaseAddress belong to another
			// scale and are ignored.
			if (DataElementAddress.AreEqual(dataElement.Address, BaseAddress, 0, 3) == false)
				return;
			if (DataElementAddress.AreEqual(dataElement.Address, BirdScale.ScaleAlgorithm.BirdWeight, 3, 2))
			{
				// The raw weight is a signed 32-bit value from the first four bytes, converted for
				// display.
				ScaleWeight = UnitConverter.ConvertBirdWeightToUI(BitConverter.ToInt32(dataElement.Value));
				OnPropertyChanged(nameof(ScaleWeight));
			}
			else if (DataElementAddress.AreEqual(dataElement.Address, BirdScale.Status, 3, 1))
			{
				// The raw status is cast to ScaleStatus with no range check.
				ScaleState = (ScaleStatus) BitConverter.ToUInt32(dataElement.Value, 0);
				SetImageVisibility();
			}
		}

		private void SetImageVisibility()
		{
			// Status values other than Stable, Moving and Bird leave all three flags unchanged.
			switch (ScaleState)
			{
				case ScaleStatus.Stable:
				{
					MovingStateIsVisible = false;
					StableStateIsVisible = true;
					BirdStateIsVisible = false;
					break;
				}
				case ScaleStatus.Moving:
				{
					MovingStateIsVisible = true;
					StableStateIsVisible = false;
					BirdStateIsVisible = false;
					break;
				}
				case ScaleStatus.Bird:
				{
					MovingStateIsVisible = false;
					StableStateIsVisible = false;
					BirdStateIsVisible = true;
					break;
				}
			}
		}

		public void SetupDataItem(uint numberOfScales)
		{
			// A single scale hides the icon; any other count shows it.
			if (numberOfScales == 1)
			{
				IconVisible = false;
			}
			else
			{
				IconVisible = true;
			}

			// Index 1 marks the first tab active and Index 2 marks the second.
			if (Index == 1)
			{
				TabImage1 = "activeicon.png";
				TabImage2 = "inactiveicon.png";
			}
			else if (Index == 2)
			{
				TabImage1 = "inactiveicon.png";
				TabImage2 = "activeicon.png";
			}
		}

		public event PropertyChangedEventHandler? PropertyChanged;

		[NotifyPropertyChangedInvocator]
		protected virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
