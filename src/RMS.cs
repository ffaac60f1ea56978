/*
 * Holds the single RMSDownloader whose loaded tables GData reads.
 */
using WelbeTec.DesignPattern;

public class RMS : Singleton<RMS>
{
	public RMSDownloader RD = new RMSDownloader();
}
