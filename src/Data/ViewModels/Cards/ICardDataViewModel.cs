/*
 * Card report data view contract: card filter properties plus a CardTypeChanged event carrying
 * CardTypeChangedEventArgs.
 */
using System;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards
{
	public interface ICardDataViewModel : IReportDataViewModel
	{
		ICardFilterProperties FilterProperties { get; }

		event EventHandler<CardTypeChangedEventArgs> CardTypeChanged;
	}
}
