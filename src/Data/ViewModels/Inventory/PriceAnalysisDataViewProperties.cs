/*
 * Holds the report's cost-basis choice, last price or average cost, and serializes it through
 * ISerializable under the COST_BASIS key. Average cost counts as the unfiltered default.
 */
using System;
using System.Runtime.Serialization;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory
{
    [Serializable]
    public class PriceAnalysisDataViewProperties : ReportDataViewProperties<RFPriceAnalysisDataModel>, ISerializable
    {
        private PriceCostBasis _costBasic;

        public PriceAnalysisDataViewProperties() { }

        /// <summary>
        /// Deserialization constructor. It reads the value stored by GetObjectData and casts it
        /// back to the enum.
        /// </summary>
        public PriceAnalysisDataViewProperties(SerializationInfo oInfo, StreamingContext oContext)
        {
            this.CostBasis = (PriceCostBasis)oInfo.GetValue(PriceAnalysisDataViewModel.COST_BASIS, typeof(PriceCostBasis));
        }

        void ISerializable.GetObjectData(SerializationInfo oInfo, StreamingContext context)
        {
            oInfo.AddValue(PriceAnalysisDataViewModel.COST_BASIS, CostBasis);
        }

        public override void ResetFilters()
        {
            base.ResetFilters();
            // The base reset runs first, and then the cost basis returns to average cost.
            CostBasis = PriceCostBasis.AverageCost;
        }

        /// <summary>
        /// A non-default cost basis is the only thing reported as an active filter here; any base
        /// filters are not consulted.
        /// </summary>
        public override bool HasFilters
        {
            get { return CostBasis != PriceCostBasis.AverageCost; }
        }

        public PriceCostBasis CostBasis
        {
            get { return _costBasic; }

            set
            {
                if (_costBasic != value)
                    _costBasic = value;
            }
        }
    }
}
