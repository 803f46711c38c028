/*
 * Internal enum of three members, numbered zero to two in order.
 */
namespace VELVEMEX
{
    enum YMTypes
    {
        pKCXZT, pJWLTT, pLJSZT
    }
}
