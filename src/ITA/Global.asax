<%@ Application Inherits="ITA.Global" %>
