/*
 * Result envelope whose Data is a list of strings; getKarekodStockList1 deserializes its
 * stock-list reply into it.
 */
namespace BKSTNewServiceDemoApp.Models
{
	using System;
	using System.Collections.Generic;

    public class JsonTypeResult1
    {
        public bool Result { get; set; }
        public string Message { get; set; }
        public List<String> Data { get; set; }
    }
}
