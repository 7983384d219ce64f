<%@ WebService Language="C#" Class="TorteRo.Securities" %>
