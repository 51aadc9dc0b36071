/*
 * Names 34 UPI message types in request and response pairs, from ReqHbt to RespTxnConfirmation.
 */
namespace PrineRo.ObvaTro
{
    /// <summary>
    /// Each Req member has an even value and its Resp follows directly, e.g. ReqPay is 2 and
    /// RespPay is 3. Inserting a single member shifts every later value.
    /// </summary>
    public enum UpiRequestTypes
    {
      
        ReqHbt,
        RespHbt,
        ReqPay,
        RespPay,
        ReqAuthDetails,
        RespAuthDetails,
        ReqListPsp,
        RespListPsp,
        ReqListAccPvd,
        RespListAccPvd,
        ReqListKeys,
        RespListKeys,
        ReqListAccount,
        RespListAccount,
        ReqListVae,
        RespListVae,
        ReqManageVae,
        RespManageVae,
        ReqValAdd,
        RespValAdd,
        ReqSetCre,
        RespSetCre,
        ReqRegMob,
        RespRegMob,
        ReqChkTxn,
        RespChkTxn,
        ReqOtp,
        RespOtp,
        ReqBalEnq,
        RespBalEnq,
        ReqPendingMsg,
        RespPendingMsg,
        ReqTxnConfirmation,
        RespTxnConfirmation,

    }
}
