<%@ WebService Language="C#" Class="WebFileShare.WebDirectory" %>
