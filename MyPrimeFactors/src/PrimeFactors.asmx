<%@ WebService Language="C#" Class="MyPrimeFactors.PrimeFactors" %>
