/*
 * Internal enum of seven states numbered zero to six, defaulting to sNone.
 */
namespace VELVEMEX
{
    enum OilOrWaterTypes
    {
        sNone,
        sOilHalf,
        sWaterHalf,
        sOilAndWaterHalf,
        sOil,
        sWater,
        sOilAndWater
    }
}
