/*
 * Direction of a transaction. Credit is the first member, so it is the default value.
 */
namespace Library.Accounts.TransactionHistory
{
	public enum DebitCredit
	{
        Credit, Debit
	}
}
