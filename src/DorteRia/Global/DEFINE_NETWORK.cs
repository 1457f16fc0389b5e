using DorteRia.Networks;

/// <summary>
/// Request types of the heart shop's exchange: both replies raise onCompleteBuyItemEvent.
/// </summary>
public enum DEFINE_NETWORK
{
	EXCHANGE = c_network.TYPE_price,
	EXCHANGE_NF = c_network.TYPE_contest_reward
}
