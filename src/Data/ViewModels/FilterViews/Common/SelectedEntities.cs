using System.Collections.Generic;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    /// <summary>
    /// Contains the information about the selected entities
    /// </summary>
    public class SelectedEntities
    {
        /// <summary>
        /// Stores the sequence reference as given, so later changes to the caller's collection show
        /// through SelectedEntityIds.
        /// </summary>
        public SelectedEntities(EntitySelectionType selectedType, IEnumerable<int> selectedEntityIds, bool? isShowInactiveItems)
        {
            SelectionType = selectedType;
            SelectedEntityIds = selectedEntityIds;
            IsShowInactiveItems = isShowInactiveItems;
        }

        /// <summary>
        /// Entity Selection Type 
        /// </summary>
        public EntitySelectionType SelectionType { get; private set; }

        /// <summary>
        /// Selected enity Ids, if selection type signifies single then it would be empty
        /// </summary>
        public IEnumerable<int> SelectedEntityIds { get; private set; }

        /// <summary>
        /// Text that is to be displayed if only one entity is selected. 
        /// </summary>
        public string SingleSelectedText { get; set; }

        /// <summary>
        /// Show/Hide inactive items
        /// </summary>
        public bool? IsShowInactiveItems { get; set; }

        /// <summary>
        /// Override toString to provide output based on selection type
        /// </summary>
        /// <returns>selected text</returns>
        public override string ToString()
        {
            // Single selection has no generic label, so the caller must set SingleSelectedText
            // first or this returns null.
            if (SelectionType == EntitySelectionType.Single)
                return SingleSelectedText;
            else
            {
                // Any type other than All or Multiple falls to the default branch and yields an
                // empty string.
                return CastAsString(SelectionType);
            }
        }

        /// <summary>
        /// Returns the string for a entity selection type
        /// </summary>
        /// <param name="selectionType">other than Single for which the type would be determined dynamically </param>
        /// <returns>text associated with type</returns>
        public static string CastAsString(EntitySelectionType selectionType)
        {
            // Single is left to the default branch on purpose; its text comes from
            // SingleSelectedText.
            switch (selectionType)
            {
                case EntitySelectionType.All:
                    return "All";
                case EntitySelectionType.Multiple:
                    return "Selected..";
                default:
                    return string.Empty;
            }
        }
    }
}
