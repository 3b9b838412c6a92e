/*
 * Holds the user's filter choices for the card contact log report and turns them into one
 * predicate over contact log rows. Each set criterion adds an And clause to an always-true start,
 * so with nothing set every row passes.
 */
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Cards;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards
{
    [Serializable]
    public class CardContactLogFilterProperties : ReportFilterProperties<RFCardContactLogDataModel>
    {

        [ReportFilterProperty(ReportFilterType.Entity)]
        public IEnumerable<int> CardFilers { get; set; }

        [ReportFilterProperty(ReportFilterType.Entity)]
        public string txtIdentifier { get; set; }

        public override void ResetFilters()
        {
            CardFilers = null;
            txtIdentifier = null;
        }


        /// <summary>
        /// The lambdas capture this object, so the property values are read each time the predicate
        /// runs rather than when it is built.
        /// </summary>
        protected override Expression<Func<RFCardContactLogDataModel, bool>> BuildFilters()
        {
            Expression<Func<RFCardContactLogDataModel, bool>> filter = PredicateBuilder.True<RFCardContactLogDataModel>();

            if (CardFilers != null)
            {
                // A null list means no card filter, but an empty list matches no rows, because
                // Contains is false for every id.
                filter = filter.And( t => CardFilers.Contains( t.Card.Id ) );
            }

            if (txtIdentifier != null)
            {
                // Any non-null identifier, including an empty string, adds a clause; the matching
                // rule itself lives in TimeBillingHelper.IsMatchIdentifier.
                filter = filter.And( t => TimeBillingHelper.IsMatchIdentifier(txtIdentifier, t.Identifier) );
            }

            return filter;
        }
    }
}
