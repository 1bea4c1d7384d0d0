/*
 * Fetches a list of authors from a local REST endpoint and prints each one's name and id, then
 * posts a new author to the same address and prints the author read back from the response.
 * GetClient builds one HttpClient with that base address and a default Accept header. Main reuses
 * it for both calls and waits for Enter before exiting.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Microsoft.ApplicationServer.Http;
using System.Net.Http.Headers;
using Models;

namespace RestFul_Test
{
    class Program
    {
        /// <summary>
        /// Chooses which Accept media type GetClient adds to every request the client sends.
        /// </summary>
        enum MimeFormat { JSON, Xml }
        static void Main(string[] args)
        {
            string uri = "http://localhost:8300/ef";
            HttpClient client = GetClient(uri, MimeFormat.JSON);
            HttpResponseMessage response = client.Get(uri);
            Console.WriteLine("=========GET==============");
            // The body is read as a list of Author, following the JSON Accept header set in
            // GetClient.
            foreach (var listedAuthor in response.Content.ReadAs<List<Author>>())
            {
                Console.WriteLine(string.Format(System.Globalization.CultureInfo.InvariantCulture, "\r\n Author Name: {0}, Author Id: {1}", listedAuthor.Name, listedAuthor.Id));
            }

            Console.WriteLine("\r\n");
            #region Post
            Console.WriteLine("=========POST==============");
            var author = new Author() { Name="Xml Barber" };
            var request = new HttpRequestMessage(HttpMethod.Post, new Uri(uri));
            // The new author is serialized as JSON, and the reply is also requested as JSON.
            request.Content = new ObjectContent<Author>(author, "application/json");
            request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            response = client.Send(request);
            var result = response.Content.ReadAs<Author>();
            Console.WriteLine(string.Format(System.Globalization.CultureInfo.InvariantCulture, "\r\n Author Name: {0}, Author Id: {1}", result.Name, result.Id));
            // Keeps the console open until Enter is pressed.
            Console.ReadLine();
            #endregion
        }
        static HttpClient GetClient(string uri, MimeFormat format)
        {
            var client = new HttpClient(new Uri(uri));
            // Any other format value adds no Accept header.
            switch (format)
            {
                case MimeFormat.Xml:
                    client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/xml"));
                    break;
                case MimeFormat.JSON:
                    client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    break;
            }
            return client;
        }
    }
}
