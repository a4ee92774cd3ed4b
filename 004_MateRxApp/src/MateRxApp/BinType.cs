using System;
using System.Collections.Generic;

namespace MateRxApp
{
    /// <summary>
    /// Bin settings for one measure: six percentile bounds with matching surrogate values, plus the
    /// cut-off points.
    /// </summary>
    public class BinType
    {
        public Double[] BinV = new Double[6]; //contains surrogate value for bin
        public Double[] BinP = new Double[6]; //contains upper percentile boundary for bin
        public Double BreakPoint; //ONLY for Delta_GD Bin, value marks boundary between positive and negative values
        public Double NoWayPoint; //the earliest # percentile than the pair is not considered

        /// <summary>
        /// Makes a new instance with copied arrays, so edits to the copy leave this one unchanged.
        /// </summary>
        public BinType CopyTo()
        {
            BinType T = new BinType();
            this.BinP.CopyTo(T.BinP, 0);
            this.BinV.CopyTo(T.BinV, 0);
            T.BreakPoint = this.BreakPoint;
            T.NoWayPoint = this.NoWayPoint;
            return T;
        }

    }
}
