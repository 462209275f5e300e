/*
 * Separate entry points for waterbomb and dash knockback take the same parameter type.
 */
namespace Interfaces {
	public interface IKnockbackable {
		void ReceiveWaterbombKnockback(KnockbackParameters knockbackParameters);

		void ReceiveDashKnockback(KnockbackParameters knockbackParameters);
	}
}
