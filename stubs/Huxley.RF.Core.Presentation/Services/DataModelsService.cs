// Stand-in for the host's data service support types (VALNEVIK.Huxley.RF.Data.Models.DataModelsService): the
// values RFDataViewModelFactory hands out, the factory wrapper, date restriction checks and report
// parameter names.
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities.Events;
using VALNEVIK.Huxley.Presentation.API.PresentationEntities;
using VALNEVIK.Huxley.RF.API.Reports.DataModels;
using VALNEVIK.Huxley.UI.API.Base;

namespace VALNEVIK.Huxley.RF.Data.Models.DataModelsService
{
    /// <summary>The product edition and the region whose rules apply.</summary>
    public class ProductProfile
    {
        public ProductCode ProductCode { get; set; }

        public ComplianceRegion ComplianceRegion { get; set; }
    }

    /// <summary>The current user's lookup preferences.</summary>
    public class UserPreferences
    {
        public bool SearchCustomersById { get; set; }

        public bool SearchAccountsByName { get; set; }
    }

    /// <summary>The label of a custom list.</summary>
    public class CustomListLabel
    {
        public CustomListLabel()
        {
            ListName = string.Empty;
        }

        public string ListName { get; set; }
    }

    /// <summary>The header of a recorded business event, as needed to open it in its window.</summary>
    public class BusinessEventInfo
    {
        public int Id { get; set; }

        /// <summary>The window (WindowID value) that created the event, when known.</summary>
        public int? CreatedByScreen { get; set; }

        public PrimaryBusinessEventLineTypes PrimaryLineType { get; set; }

        public Type BusinessDomainType { get; set; }

        public object OtherInfo { get; set; }
    }

    /// <summary>Report rows together with the custom list and field definitions that label them.</summary>
    public class RFCompositeDataModel<T> : List<T>
    {
        public IRFCustomListDataModel CustomListDataModel { get; set; }

        public IRFCustomFieldDataModel CustomFieldDataModel { get; set; }

        public bool HasMultipleLocations { get; set; }
    }

    /// <summary>Data access behind RFDataViewModelFactory.</summary>
    public class RFDataViewModelRepository
    {
        public RFDataViewModelRepository()
        {
            CompanyDataContext = new RFCompanyDataContext();
        }

        public RFCompanyDataContext CompanyDataContext { get; private set; }

        public BusinessEventInfo CheckAvailableBusinessEvent(int businessEventId)
        {
            return RFDataViewModelFactory.CheckAvailableBusinessEvent(businessEventId);
        }
    }

    /// <summary>The open company file's context.</summary>
    public class RFCompanyDataContext
    {
        public RFCompanyDataContext()
        {
            ViewPresenter = new RFViewPresenter();
        }

        public RFViewPresenter ViewPresenter { get; private set; }
    }

    /// <summary>Opens host windows; the stand-in opens none.</summary>
    public class RFViewPresenter
    {
        public void LaunchUIView(UIViewType viewType, EntityInfo entityInfo)
        {
        }
    }

    /// <summary>The factory calls the filter views need, behind an interface so they can be replaced.</summary>
    public interface IRFDataViewModelFactoryWrapper
    {
        IEnumerable<ICustomListLookup> GetCustomLists(IEnumerable<int> listIndexes, int listType);

        IEnumerable<ICustomListValueLookup> GetCustomListValue(IEnumerable<int> customListIds);
    }

    public class RFDataViewModelFactoryWrapper : IRFDataViewModelFactoryWrapper
    {
        /// <summary>The custom lists of the type at the given indexes; the stand-in has none.</summary>
        public IEnumerable<ICustomListLookup> GetCustomLists(IEnumerable<int> listIndexes, int listType)
        {
            return Enumerable.Empty<ICustomListLookup>();
        }

        public IEnumerable<ICustomListValueLookup> GetCustomListValue(IEnumerable<int> customListIds)
        {
            return RFDataViewModelFactory.GetCustomListValue(customListIds);
        }
    }

    /// <summary>The outcome of checking a date against one restriction.</summary>
    public class DateValidationResult
    {
        public bool IsValid { get; set; }

        public bool IsWarning { get; set; }

        public string Message { get; set; }
    }

    /// <summary>Checks dates against the company's date restrictions; the stand-in has none, so every date passes.</summary>
    public class DateValidation
    {
        private static readonly DateValidation instance = new DateValidation();

        public static DateValidation Instance
        {
            get { return instance; }
        }

        public DateValidationResult Validate(DateRestrictionType restriction, DateTime date, bool isFromDate)
        {
            return new DateValidationResult { IsValid = true, IsWarning = false, Message = string.Empty };
        }
    }

    /// <summary>Names of report parameters.</summary>
    public static class ReportParameterNames
    {
        public const string FROMDATE = "FROMDATE";
        public const string TODATE = "TODATE";
    }

    /// <summary>Keys of report parameters.</summary>
    public static class ReportParamKeys
    {
        public const string FROMDATE = "FROMDATE";
        public const string TODATE = "TODATE";
    }
}
