/*
 * Event builder that gathers key/value callback parameters for one Adjust event.
 */
namespace Domain.BL.Ad {
    public interface IAdjustEventProvider {
        void AddCallBack(string key, string value);
    }

}
