/*
 * Adds a property giving the current local date as year.month.day.
 */
using System;

namespace Flux.API
{
    partial class Sys
    {
        [Rep(4531)]
        public string Date => DateTime.Now.ToString("yyyy.MM.dd");

    }
}
