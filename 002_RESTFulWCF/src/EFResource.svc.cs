/*
 * Serves authors as JSON at the service root. GET builds a fresh list of five sample authors on
 * each call and returns it as a queryable. POST stamps the incoming author with the next value of
 * an instance counter and echoes it back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Web;
using Microsoft.ApplicationServer.Http;
using Microsoft.ApplicationServer.Http.Dispatcher;
using System.Net;
using Models;

namespace RESTFul_WCF
{
    [ServiceContract]
    public class EFResource
    {
        private int dummyCounter = 0;

        [WebGet(RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "")]
        public IQueryable<Author> Get()
        {
            var authors = new List<Author>();

            for (int i = 0; i < 5; i++)
            {
                // Ids run 0 to 4, so names read "Some Author_0" to "Some Author_4".
                authors.Add(new Author(i, string.Format("Some Author_{0}", i.ToString())));
            }

            return authors.AsQueryable();

        }

        [WebInvoke(Method = "POST", RequestFormat=WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "")]
        public Author Post(Author author)
        {
            if (author == null)
            {
                // A null author is answered with HTTP 400 instead of being echoed.
                throw new HttpResponseException(HttpStatusCode.BadRequest);
            }
            // Post-increment: the first post gets Id 0 and the field moves to 1.
            author.Id = this.dummyCounter++;
            return author;
        }

        
    }

    
}
