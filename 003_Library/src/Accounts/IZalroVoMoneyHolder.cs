/*
 * Lets any type that holds a ZalroVo balance expose it as a settable decimal.
 */
namespace Library.Accounts
{
	public interface IZalroVoMoneyHolder
	{
		decimal Balance { get; set; }
	}
}
