/*
 * Integer X/Y pair, filled by the importer from an overview resolution string.
 */
using System;

namespace ContainerPlanModel
{
    [Serializable]
    public struct XYSize
    {
        public int X;
        public int Y;
    }
}
