<%@ Page Language="C#" %>
<%@ Register TagPrefix="one" Namespace="AsyncWebPart2013.SampleOne" Assembly="AsyncWebPart2013" %>
<%@ Register TagPrefix="two" Namespace="AsyncWebPart2013.SampleTwo" Assembly="AsyncWebPart2013" %>
<!DOCTYPE html>
<html>
<head>
    <title>Async web parts</title>
    <script type="text/javascript">var _spBodyOnLoadFunctions = [];</script>
</head>
<body onload="for (var i = 0; i < _spBodyOnLoadFunctions.length; i++) _spBodyOnLoadFunctions[i]();">
    <form runat="server">
        <one:SampleOne ID="SampleOne" runat="server" />
        <two:SampleTwo ID="SampleTwo" runat="server" />
    </form>
</body>
</html>
