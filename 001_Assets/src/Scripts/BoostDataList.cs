using System;
using System.Collections.Generic;

// The boost table, indexed by int or by BoostPower.
[Serializable]
public class BoostDataList : List<BoostData>
{
    public BoostData this[BoostPower power]
    {
        get { return this[(int)power]; }
    }
}
