/*
 * Builds the extended attributes fragment from three USDA probe temperatures read from a reefer
 * container in the constructor. USDA1 to USDA3 are each a new Temperature tagged C, so none is
 * null after construction. Value is copied only when the container returns a non-null value.
 */
using Valreren.Domain.Protocol.IMessages.Fragments;
using Valreren.Framework.Business.Interfaces;

namespace Valreren.Domain.TechnicalServices.DataInterchange.Messages.Fragments
{
    public class ExtAttributes : IExtAttributes
    {
        private ITemperature _usda1;
        private ITemperature _usda2;
        private ITemperature _usda3;

        public ExtAttributes(IReeferContainer reefer)
        {
            // A non-null result must be a boxed double, or the unboxing casts below throw
            // InvalidCastException.
            object u1 = reefer.GetDataPointValue(ContainerDataPoint.Generic_Measurement_USDA1Temp);
            object u2 = reefer.GetDataPointValue(ContainerDataPoint.Generic_Measurement_USDA2Temp);
            object u3 = reefer.GetDataPointValue(ContainerDataPoint.Generic_Measurement_USDA3Temp);
            USDA1 = new Temperature();
            if (u1 != null)
                USDA1.Value = (double)u1;
            // Unit is set even when nothing was read, leaving a C-tagged Temperature with the
            // default Value.
            USDA1.Unit = "C";
            USDA2 = new Temperature();
            if (u2 != null)
                USDA2.Value = (double)u2;
            USDA2.Unit = "C";
            USDA3 = new Temperature();
            if (u3 != null)
                USDA3.Value = (double)u3;
            USDA3.Unit = "C";
        }

        public ITemperature USDA1
        {
            get { return _usda1; }
            set { _usda1 = value; }
        }

        public ITemperature USDA2
        {
            get { return _usda2; }
            set { _usda2 = value; }
        }

        public ITemperature USDA3
        {
            get { return _usda3; }
            set { _usda3 = value; }
        }
    }
}
