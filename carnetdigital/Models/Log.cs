/*
 * Records a successful sign-in on the server. It sends the user and person ids along with the
 * public IPv4 address, a local IPv4 address and a hardware address, all gathered on the device.
 * The request is fire-and-forget: its response is not read.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;

namespace carnetdigital.Models
{
    public class Log
    {
        public static void CrearLogInicioSesion(string UsuarioId, string PersonaId)
        {
            using WebClient clienteWeb = new WebClient();

            // Without the IP page (no network, or another format) the log-in is still recorded, with
            // an empty public IP.
            string ip = "";
            try
            {
                // The page address comes from an environment variable, with a fixed fallback when
                // it is not set.
                string externalip = clienteWeb.DownloadString(System.Environment.GetEnvironmentVariable("CARNET_IPCHECK_URL") ?? "http://checkip.dyndns.org");
                // Takes the text between the last ": " and the last "</body>", so "...Address:
                // a.b.c.d</body>" yields "a.b.c.d".
                ip = externalip.Substring(externalip.LastIndexOf(": ") + 2, externalip.LastIndexOf("</body>") - externalip.LastIndexOf(": ") - 2);
            }
            catch (Exception)
            {
            }

            // Takes the first IPv4, non-loopback address on any interface that is up. This is null
            // when there is none, and null then concatenates as empty text.
            var localIps = (from i in NetworkInterface.GetAllNetworkInterfaces()
                            where i.OperationalStatus == OperationalStatus.Up
                            from u in i.GetIPProperties().UnicastAddresses
                            where u.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork
                            && !IPAddress.IsLoopback(u.Address)
                            select u.Address).FirstOrDefault();

            // Takes the hardware address of the first interface that is up, whichever interface
            // that is.
            var physicalAddresses = (from i in NetworkInterface.GetAllNetworkInterfaces()
                                     where i.OperationalStatus == OperationalStatus.Up
                                     select i.GetPhysicalAddress()).FirstOrDefault();

            // The values are joined into form-style text without encoding.
            string data = "usuarioid=" + UsuarioId +
                "&personaid=" + PersonaId +
                "&ippublica=" + ip +
                "&ipprivada=" + localIps +
                "&direccionmac=" + physicalAddresses;

            ApiRequest.Solicitud(
                ApiRequest.UrlApiCompleto("carnetdigital/loginiciosesion"),
                ApiRequest.Post, data);
        }
    }
}
