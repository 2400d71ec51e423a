<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head><title>Sign in</title></head>
<body>
  <form id="signin" method="post" action="Auth.ashx" onsubmit="return signIn(this);">
    <label>Login <input name="login" /></label>
    <label>Password <input name="password" type="password" /></label>
    <button type="submit">Sign in</button>
    <div id="error"></div>
  </form>
  <script>
    function signIn(form) {
      var xhr = new XMLHttpRequest();
      xhr.open("POST", "Auth.ashx");
      xhr.setRequestHeader("Content-Type", "application/x-www-form-urlencoded");
      xhr.onload = function () {
        if (xhr.status == 200 && xhr.responseText == "") location.href = "Default21.aspx";
        else {
          // a refusal comes as the server's error page: only its message is shown
          var message = new DOMParser().parseFromString(xhr.responseText, "text/html").querySelector(".exceptionMessage");
          document.getElementById("error").textContent = message ? message.textContent : xhr.responseText || xhr.statusText;
        }
      };
      xhr.send("login=" + encodeURIComponent(form.login.value) + "&password=" + encodeURIComponent(form.password.value));
      return false;
    }
  </script>
</body>
</html>
