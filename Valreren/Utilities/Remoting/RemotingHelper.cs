/*
 * Finds the URL of a .NET Remoting object. For a proxy it joins the first channel URI with the
 * object's URI. Otherwise it returns the URI the object was marshaled under. GetHostName takes
 * that URL and extracts the host part with a regular expression.
 */
using System;

using System.Text.RegularExpressions;

using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting;

namespace Valreren.Utilities.Remoting
{
    public class RemotingHelper
    {
        public static string GetHostName(MarshalByRefObject obj)
        {
            if (obj == null)
                throw new NullReferenceException("You must pass a valid MarshalByRefObject instance to be able to retrieve the url for it");

            string uri = GetUrlForObject(obj);
            uri = Regex.Match(uri, "(?<=//).*(?=:)").Value;
            return uri;
        }

        public static string GetUrlForObject(MarshalByRefObject obj)
        {
            ObjRef oRef = RemotingServices.GetObjRefForProxy(obj);

            if (oRef != null)
            {
                foreach (object channelData in oRef.ChannelInfo.ChannelData)
                {
                    ChannelDataStore channel = channelData as ChannelDataStore;
                    if (channel != null)
                    {
                        // Only the first ChannelDataStore found, and only its first URI, is used.
                        return channel.ChannelUris[0] + oRef.URI;
                    }
                }
            }
            else
            {
                return RemotingServices.GetObjectUri(obj);
            }

            return null;
        }
    }
}
