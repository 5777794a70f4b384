/*
 * Declares a plain record holding a host name string and a navigation entry string, with no
 * behavior.
 */
namespace DorvaRo
{  
	public class HostUrlSetting  {
    	public string hostname;
    	public string nav_enter;    
    
    
    
	}
}
