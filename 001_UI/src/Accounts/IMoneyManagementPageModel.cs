/*
 * Used by both the accounts and transfers contracts: a statement and a forced-refresh flag that
 * callers read and write.
 */
using Library.Accounts;
using Library.Accounts.Transfers;
using Library.Games;
using UI.Common.Wrappers;
using FreshMvvm;

namespace UI.Accounts
{
    public interface IMoneyManagementPageModel
    {
        ZalroVoStatement Statement { get; set; }
        bool RequestForcedRefresh { get; set; }
    }
}
