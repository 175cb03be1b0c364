/*
 * Four client states with implicit values 0–3, so Online is the default.
 */
namespace RendaLia.DAL
{
    enum CurrentStatus
    {
        Online,
        Offline,
        P2Ping,
        Conferenceing
    }
}
